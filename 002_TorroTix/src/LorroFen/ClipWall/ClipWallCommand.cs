using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using LorroFen.ClipWall.SelectionFilter;
using LorroVel.ClipFloor;
using System;

namespace LorroFen.ClipWall
{
    /// <summary>
    /// 切割墙命令的共同步骤：许可检查，选择墙，由命令给出切割方式，在一个事务中切割
    /// </summary>
    internal static class ClipWallCommand
    {
        public static Result Run(UIApplication uiapp, Func<UIDocument, Wall, ClipWallTool.ClipWall> clipFor)
        {
            UIDocument uidoc = uiapp.ActiveUIDocument;
            if (!new License().Check_License())
            {
                GetLicense.GetLi(uiapp.Application);
                return Result.Failed;
            }
            //选择墙
            Reference eleRef = uidoc.Selection.PickObject(ObjectType.Element, new WallSelectionFilter(), "选择墙");
            Wall wall = uidoc.Document.GetElement(eleRef) as Wall;
            ClipWallTool.ClipWall clip = clipFor(uidoc, wall);
            Transaction trans = new Transaction(uidoc.Document);
            trans.Start("Clip Wall");
            clip.Execute();
            trans.Commit();
            return Result.Succeeded;
        }

        /// <summary>
        /// 选择与墙定位线平行的起始边
        /// </summary>
        public static Line PickStartEdge(UIDocument uidoc, Wall wall)
        {
            Reference reference = uidoc.Selection.PickObject(ObjectType.Edge, new VertEdgeInWallSelectionFilter(uidoc.Document, wall), "选择SnapTo平行边");
            Edge edge = wall.GetGeometryObjectFromReference(reference) as Edge;
            return edge?.AsCurve() as Line;
        }
    }
}
