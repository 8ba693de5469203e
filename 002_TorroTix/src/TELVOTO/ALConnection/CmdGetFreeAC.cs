/*
 * Revit command that shows the free-use SMS verification dialog modally for the active document,
 * then returns Succeeded whatever the dialog did.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TELVOTO.ALConnection
{
    /// <summary>
    /// Opens the free-use SMS verification on the active document.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdGetFreeAC : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            using (FormGetFreeAC form = new FormGetFreeAC())
            {
                // Set before ShowDialog, because the form's Load handler runs inside ShowDialog.
                form.mDoc = commandData.Application.ActiveUIDocument.Document;
                form.ShowDialog();
            }
            return Result.Succeeded;
        }
    }
}
