/*
 * Builds parallel cut lines across a floor, starting from a picked straight edge and stepping a
 * fixed distance until a line no longer meets the floor's boundary, then hands them to the
 * inherited clipping step. ClipFloorByDisFun fills a new instance's edge and step fields, stores
 * GetClipLine's result in clipLines and then calls Execute, so both fields must be set before
 * GetClipLine runs. GetClipLine flattens the edge to the height of the upward face and steps
 * horizontally at right angles to it, moving each line with TransLine while IsCross still finds a
 * crossing.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace LorroVel.ClipFloor
{
    /// <summary>
    /// 按照块宽度为模数为整数逼近切割，不能被整除就有余切块。
    /// </summary>
    public class ClipFloorByDis : LorroVel.ClipFloor.ClipperTool.ClipFloorTool
    {
        /// <summary>
        /// The picked edge as a line; an edge that is not straight leaves this null, and
        /// AdjustStartEdge then throws on GetEndPoint.
        /// </summary>
        private Autodesk.Revit.DB.Line edgeline;

        /// <summary>
        /// Step between successive cut lines, in the floor's internal length unit.
        /// </summary>
        private double length;

        public ClipFloorByDis()
        {
        }

        public ClipFloorByDis(Floor f) : base(f)
        {
        }

        /// <summary>
        /// 按距离切割楼板：以选中的边为起始边，每隔len生成一条切割线后切割
        /// </summary>
        public void ClipFloorByDisFun(Autodesk.Revit.UI.UIDocument uidoc, Floor f, Edge edge, double len)
        {
            // A fresh instance built from the floor holds all the state; the instance this is
            // called on only serves as the entry point.
            ClipFloorByDis clip = new ClipFloorByDis(f);
            clip.edgeline = edge.AsCurve() as Line;
            clip.length = len;
            clip.clipLines = clip.GetClipLine();
            clip.Execute();
        }


        /// <summary>
        /// 获取生成直线
        /// </summary>
        public override List<Line> GetClipLine()
        {
            List<Line> lines = new List<Line>();
            // A zero step would never move the line, so the loop below would not end; an empty
            // list is returned instead.
            if (length == 0)
                return lines;
            FloorGeometry fg = new FloorGeometry(floor);
            Face face = fg.GetFace();
            Line startline = AdjustStartEdge(face.Evaluate(new UV()).Z);

            //得到移动向量：根据切割方向移动，切割方向就是参照线的方向
            XYZ vector = XYZ.Zero;
            // Perpendicular to the edge in plan, turned into the floor below.
            vector = edgeline.Direction.CrossProduct(XYZ.BasisZ);
            // Normalizing here makes the later Multiply(length) produce a move of exactly length.
            vector = vector.Normalize();
            TurnIntoFloor(fg.GetEdge().SelectMany(e => e.Tessellate()), ref startline, ref vector);
            vector = vector.Multiply(length);

            Line line = TransLine(startline, vector);
            // Example: on a floor 10 deep across the edge with a step of 3, candidates sit at 3,
            // 6, 9 and 12, and no boundary edge reaches the one at 12, so the loop stops there;
            // each line is moved from the previous one, so offsets accumulate.
            while (IsCross(face, line))
            {
                lines.Add(line);
                startline = line;
                line = TransLine(line, vector);
            }
            return lines;

        }

        /// <summary>
        /// 调整开始的边
        /// </summary>
        private Line AdjustStartEdge(double z)
        {
            // Keeps the edge's X and Y but puts both ends at z, the face height at its parameter
            // origin, so every later line lies in one horizontal plane.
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
            // Only boundary edges of every loop, holes included, are tested, and the first overlap
            // returns true; a line lying wholly inside the face without touching an edge counts as
            // not crossing.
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
            // The translated copy keeps the original's length and direction; only its position
            // changes.
            Transform transform = Transform.CreateTranslation(vector);
            Line line2 = line.CreateTransformed(transform) as Line;
            return line2;
        }
    }
}
