using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LorroFen.ClipWall.ClipWallTool;
using LorroVel.ClipFloor;
using System;

namespace LorroFen.ClipWall
{
    /// <summary>
    /// 按距离切割墙
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdByDistance : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //弹出输入距离对话框
            var frm = new DisInputeFrm();
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return Result.Failed;
            try
            {
                return ClipWallCommand.Run(commandData.Application, (uidoc, wall) => new ClipWallByDistance(wall, ClipWallCommand.PickStartEdge(uidoc, wall), frm));
            }
            catch (Exception ex)
            {
                TaskDialog.Show(ex.Message, ex.ToString());
                return Result.Failed;
            }
        }
    }
}
