using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

/// <summary>
/// Opens the level picker for batch room work on the active document.
/// </summary>
[Transaction(TransactionMode.Manual)]
public class CmdRoomBatches : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        using (FormRoomBatches form = new FormRoomBatches(commandData.Application.ActiveUIDocument.Document))
        {
            return form.ShowDialog() == System.Windows.Forms.DialogResult.OK ? Result.Succeeded : Result.Cancelled;
        }
    }
}
