using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace BRABETRA
{
    /// <summary>
    /// Opens CreateFoundationBedForm on the active document; the choices come back in the form's
    /// m_Data (checkResult true after OK).
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdCreateFoundationBed : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            CreateFoundationBedForm form = new CreateFoundationBedForm();
            form.m_doc = commandData.Application.ActiveUIDocument.Document;
            form.m_Data = new FoundationBedData("", "", "", true, false, 0, false, "", "", "", true, false, false);
            form.ShowDialog();
            return form.m_Data.checkResult ? Result.Succeeded : Result.Cancelled;
        }
    }
}
