/*
 * Produces a single cut line for a floor: it finds the face edge nearest a picked point, shifts a
 * copy of that edge sideways until it passes over the point, and hands the one-line list to the
 * inherited clipping step. ClipFloorBypt_Fun sets point on a new instance before GetClipLine runs
 * and stores the result in clipLines before Execute.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace LorroVel.ClipFloor
{
    public class ClipFloorBypt : LorroVel.ClipFloor.ClipperTool.ClipFloorTool
    {
        /// <summary>
        /// The picked point; only its horizontal offset from the nearest edge affects the line.
        /// </summary>
        private XYZ point;

        public double LineOffset { get; set; }

        public ClipFloorBypt()
        {
        }

        public ClipFloorBypt(Floor f) : base(f)
        {
        }

        /// <summary>
        /// 按点切割楼板：过点沿离点最近的边的方向切一刀（num为切割次数，这里只切一刀）
        /// </summary>
        public void ClipFloorBypt_Fun(Autodesk.Revit.UI.UIDocument uidoc, Floor f, Edge edge, XYZ pt, int num)
        {
            ClipFloorBypt clip = new ClipFloorBypt(f);
            clip.point = pt;
            clip.clipLines = clip.GetClipLine();
            clip.Execute();
        }
        /// <summary>
        /// 获取生成直线
        /// </summary>
        public override List<Line> GetClipLine()
        {
            List<Line> lines = new List<Line>();
            FloorGeometry fg = new FloorGeometry(floor);
            double height = floor.LookupParameter("标高偏移").AsDouble();
            Line startline = null;

            // Returns one line through the picked point, parallel to the face edge nearest it.
            Line nearestedge = GetNearestEdge(fg.GetEdge(), point);
            XYZ pt1 = XYZ.Zero;
            XYZ pt2 = XYZ.Zero;
            pt1 = nearestedge.GetEndPoint(0);
            pt2 = nearestedge.GetEndPoint(1);
            // 边移到所选的点上：只平移与边垂直的水平分量
            XYZ across = point - pt1 - nearestedge.Direction * (point - pt1).DotProduct(nearestedge.Direction);
            across = new XYZ(across.X, across.Y, 0);

            startline = Line.CreateBound(pt1 + across, pt2 + across);

            lines.Add(startline);
            return lines;
        }

        /// <summary>
        /// 获取离点最近的边
        /// </summary>
        private Line GetNearestEdge(List<Edge> edgeList, XYZ point)
        {
            // An edge farther than this starting bound is never chosen; if no edge is chosen, or
            // every Distance call throws, null comes back and GetClipLine fails on GetEndPoint.
            double len = 1000000;
            Line nearestEdge = null;
            foreach (var e in edgeList)
            {
                try
                {
                    double distance = e.AsCurve().Distance(point);
                    if (distance < len)
                    {
                        len = distance;
                        // For a straight edge the first two tessellated points are its ends; for a
                        // curved edge they cover only its first chord.
                        nearestEdge = Line.CreateBound(e.Tessellate()[0], e.Tessellate()[1]);
                    }
                }
                catch
                { continue; }
            }
            return nearestEdge;
        }

    }
}
