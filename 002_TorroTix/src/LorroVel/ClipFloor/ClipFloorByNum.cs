/*
 * Divides a floor into equal strips parallel to a picked straight edge and hands the cut lines to
 * the inherited clipping step. GetClipLine gathers the tessellated points of the upward face's
 * edges, lets TurnIntoFloor adjust the start line and direction from them, measures the floor's
 * span along that direction with GetClipLength and splits it into num equal steps.
 * ClipFloorByNumFun must fill edgeline and num on a new instance before GetClipLine runs, and
 * clipLines before Execute.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace LorroVel.ClipFloor
{
    /// <summary>
    /// 按照段数等分切割。
    /// </summary>
    public class ClipFloorByNum : LorroVel.ClipFloor.ClipperTool.ClipFloorTool
    {
        private Autodesk.Revit.DB.Line edgeline;

        /// <summary>
        /// Number of equal steps; zero yields no lines because the loop never runs, so the infinite
        /// offset from dividing by zero is never applied.
        /// </summary>
        private int num;

        public ClipFloorByNum()
        {
        }

        public ClipFloorByNum(Floor f) : base(f)
        {
        }

        /// <summary>
        /// 按段数切割楼板：以选中的边为起始边，生成num条切割线后切割
        /// </summary>
        public void ClipFloorByNumFun(Autodesk.Revit.UI.UIDocument uidoc, Floor f, Edge edge, int n)
        {
            ClipFloorByNum clip = new ClipFloorByNum(f);
            clip.edgeline = edge.AsCurve() as Line;
            clip.num = n;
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
            Face face = fg.GetFace();

            Line startline = AdjustStartEdge(face.Evaluate(new UV()).Z);

            //得到移动向量：根据切割方向移动，切割方向就是参照线的方向
            XYZ vector = XYZ.Zero;
            vector = edgeline.Direction.CrossProduct(XYZ.BasisZ);
            vector = vector.Normalize();

            //得到线长
            double length = 0;

            List<XYZ> pts = new List<XYZ>();
            foreach (Edge e in fg.GetEdge())
            {
                foreach (XYZ pt in e.Tessellate())
                {
                    // A point Contains already finds is skipped; repeats would not change the
                    // maximum span, only add work to the pairwise search.
                    if (!pts.Contains(pt))
                        pts.Add(pt);
                }
            }
            TurnIntoFloor(pts, ref startline, ref vector);
            // The span is measured along the direction normalized above, after TurnIntoFloor may
            // have changed it through ref.
            length = GetClipLength(pts, vector);
            //计算切割距离
            double offset = length / num;
            vector = vector.Multiply(offset);
            for (int i = 0; i < num; i++)
            {
                Line line = TransLine(startline, vector);
                lines.Add(line);

                startline = line;
            }
            return lines;
            
        }

        /// <summary>
        /// Largest distance between any two points measured along the cut direction (the floor's
        /// depth across the edge). Each pair is compared twice, so the cost grows with the square
        /// of the point count.
        /// </summary>
        private double GetClipLength(List<XYZ> pts, XYZ direction)
        {
            double length = 0;
            foreach (XYZ pt in pts)
            {
                foreach (XYZ pt2 in pts)
                {
                    // The absolute value makes the order within a pair irrelevant; with
                    // projections 0, 4 and 10 the result is 10.
                    double d = Math.Abs((pt - pt2).DotProduct(direction));
                    if (d > length)
                        length = d;
                }
            }
            return length;
        }

        /// <summary>
        /// 调整开始的边
        /// </summary>
        private Line AdjustStartEdge(double z)
        {
            // Puts the edge's ends at height z so the cut lines lie in the face's plane.
            XYZ startpt = edgeline.GetEndPoint(0);
            XYZ endpt = edgeline.GetEndPoint(1);
            Line line = Line.CreateBound(new XYZ(startpt.X, startpt.Y, z), new XYZ(endpt.X, endpt.Y, z));
            return line;
        }
        /// <summary>
        /// 是否与面有交点
        /// </summary>
        private bool IsCross(Face face, Line line)
        {
            // Tests every boundary edge of every loop and returns on the first overlap.
            foreach (EdgeArray ea in face.EdgeLoops)
            {
                foreach (Edge edge in ea)
                {
                    if (edge.AsCurve().Intersect(line) == SetComparisonResult.Overlap)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 平移直线
        /// </summary>
        private Line TransLine(Line line, XYZ vector)
        {
            // Returns a moved copy; the source line is left as it was.
            Transform transform = Transform.CreateTranslation(vector);
            Line line2 = line.CreateTransformed(transform) as Line;
            return line2;
        }


    }
}
