using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LorroFen.ClipWall.ClipWallTool;
using LorroVel.ClipFloor;
using System;

namespace LorroFen.ClipWall
{
    /// <summary>
    /// 按距离和段数切割墙
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdByDisAndNum : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //弹出输入距离和段数对话框
            var frm = new DisAndNumInputeFrm();
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return Result.Failed;
            try
            {
                return ClipWallCommand.Run(commandData.Application, (uidoc, wall) => new ClipWallByDisAndNum(wall, ClipWallCommand.PickStartEdge(uidoc, wall), frm));
            }
            catch (Exception ex)
            {
                TaskDialog.Show(ex.Message, ex.ToString());
                return Result.Failed;
            }
        }
    }
}
