using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using LorroFen.ClipWall.ClipWallTool;
using LorroFen.ClipWall.SelectionFilter;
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
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document doc = uidoc.Document;

            //弹出输入段数对话框
            var frm = new NumInputeFrm();
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return Result.Failed;
            try
            {
                if (!new License().Check_License())
                {
                    GetLicense.GetLi(uiapp.Application);
                    return Result.Failed;
                }
                //选择墙
                Reference eleRef = uidoc.Selection.PickObject(ObjectType.Element, new WallSelectionFilter(), "选择墙");
                Wall wall = doc.GetElement(eleRef) as Wall;
                Transaction trans = new Transaction(doc);
                trans.Start("Clip Wall");
                new ClipWallByNumber(wall, frm).Execute();
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Revit", String.Format("{0}\n{1}", ex.Message, ex.ToString()));
                return Result.Failed;
            }
        }
    }
}
