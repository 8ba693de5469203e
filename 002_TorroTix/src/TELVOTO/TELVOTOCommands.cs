using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TELVOTO
{
    /// <summary>
    /// The floor-bottom wall molding command (층바닥벽몰딩): opens the level cutter on the active
    /// document; its choices (levels, element kind, gap, offset) are read after OK.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdLevelCutter : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            using (FormLevelCutter form = new FormLevelCutter(commandData.Application.ActiveUIDocument.Document))
            {
                return form.ShowDialog() == System.Windows.Forms.DialogResult.OK ? Result.Succeeded : Result.Cancelled;
            }
        }
    }

    /// <summary>
    /// The room tag command (룸태그): opens the room tag levels window on the active document; its
    /// choices (levels, tag all rooms, custom name) are read after OK.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdRoomTagCentral : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            using (FormRoomTagCentral form = new FormRoomTagCentral(commandData.Application.ActiveUIDocument.Document))
            {
                return form.ShowDialog() == System.Windows.Forms.DialogResult.OK ? Result.Succeeded : Result.Cancelled;
            }
        }
    }
}
