/*
 * Revit external event handler that runs FineElement.mark inside one transaction named
 * "markeletrans" on the active document. CreateNew returns a fresh handler to pass to
 * ExternalEvent.Create. Any exception is shown in a message box with its stack trace, and the
 * transaction is then not committed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;

namespace NetHeightAnalysis
{
    class MarkExternalEvent : IExternalEventHandler
    {
        public static MarkExternalEvent CreateNew()
        {
            return new MarkExternalEvent();
        }

        public void Execute(UIApplication app)
        {
            try
            {
                Document doc = app.ActiveUIDocument.Document;
                Transaction tran_makr = new Transaction(doc, "markeletrans");
                tran_makr.Start();
                FineElement fineElement = new FineElement(doc, app.Application.Language);
                fineElement.mark();
                tran_makr.Commit();
            }catch(Exception e)
            {

                System.Windows.Forms.MessageBox.Show(e.Message+e.StackTrace);
            }
        }

        public string GetName()
        {
            // Name Revit reports for this external event handler.
            return "标记标高";
        }
    }
}
