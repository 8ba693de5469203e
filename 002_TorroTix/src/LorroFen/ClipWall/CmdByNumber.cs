using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LorroFen.ClipWall.ClipWallTool;
using LorroVel.ClipFloor;
using System;

namespace LorroFen.ClipWall
{
    /// <summary>
    /// 按段数等分切割墙
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdByNumber : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //弹出输入段数对话框
            var frm = new NumInputeFrm();
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return Result.Failed;
            try
            {
                return ClipWallCommand.Run(commandData.Application, (uidoc, wall) => new ClipWallByNumber(wall, frm));
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Revit", String.Format("{0}\n{1}", ex.Message, ex.ToString()));
                return Result.Failed;
            }
        }
    }
}
