/*
 * Starts the tag-deletion tool. A new handler and an ExternalEvent wrapping it go to a form, which
 * is shown topmost and modeless. The command then returns Succeeded at once, and the deletion runs
 * only when the form raises the event.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace DeleteMepTag
{
    [Transaction(TransactionMode.Manual)]
    public class DeleteMepTagCmd : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uIApplication = commandData.Application;
            Autodesk.Revit.ApplicationServices.Application application = uIApplication.Application;
            var hander = new ExternalEventHandler();
            var externalEvent = ExternalEvent.Create(hander);
            var form = new DeleteMepTagForm(uIApplication, application, hander, externalEvent);
            form.TopMost = true;
            form.Show();
            return Result.Succeeded;

        }
    }
}
