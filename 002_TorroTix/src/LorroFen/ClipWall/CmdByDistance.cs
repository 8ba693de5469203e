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
    /// 按距离切割墙
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdByDistance : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document doc = uidoc.Document;

            //弹出输入距离对话框
            var frm = new DisInputeFrm();
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return Result.Failed;
            try
            {
                if (!new License().Check_License())
                {
                    GetLicense.GetLi(uiapp.Application);
                    return Result.Failed;
                }
                //选择墙，再选择与墙定位线平行的起始边
                Reference eleRef = uidoc.Selection.PickObject(ObjectType.Element, new WallSelectionFilter(), "选择墙");
                Wall wall = doc.GetElement(eleRef) as Wall;
                Reference reference = uidoc.Selection.PickObject(ObjectType.Edge, new VertEdgeInWallSelectionFilter(doc, wall), "选择SnapTo平行边");
                Edge edge = wall.GetGeometryObjectFromReference(reference) as Edge;
                Transaction trans = new Transaction(doc);
                trans.Start("Clip Wall");
                new ClipWallByDistance(wall, edge?.AsCurve() as Line, frm).Execute();
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                TaskDialog.Show(ex.Message, ex.ToString());
                return Result.Failed;
            }
        }
    }
}
