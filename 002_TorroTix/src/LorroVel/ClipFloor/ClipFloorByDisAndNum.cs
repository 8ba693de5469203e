/*
 * Builds a fixed number of parallel cut lines across a floor, each a set distance beyond the last,
 * starting from a picked straight edge, and passes them to the inherited clipping step.
 * ClipFloorByDisAndNumFun fills a new instance's edge, step and count, stores GetClipLine's output
 * in clipLines, then calls Execute. Here the count alone ends the loop, so lines are produced
 * whether or not they still lie over the floor.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace LorroVel.ClipFloor
{
    /// <summary>
    /// 按照距离和段数进行裁剪的单元
    /// </summary>
    public class ClipFloorByDisAndNum : ClipperTool.ClipFloorTool
    {
        private Autodesk.Revit.DB.Line edgeline;

        /// <summary>
        /// Distance between neighbouring lines; zero leaves every generated line at the start
        /// line's position.
        /// </summary>
        private double length;

        /// <summary>
        /// Number of cut lines; zero or a negative value leaves the list empty.
        /// </summary>
        private int num;

        public ClipFloorByDisAndNum()
        {
        }

        public ClipFloorByDisAndNum(Floor f) : base(f)
        {
        }

        /// <summary>
        /// 按距离和段数切割楼板：以选中的边为起始边，每隔len生成一条切割线，共n条，然后切割
        /// </summary>
        public void ClipFloorByDisAndNumFun(Autodesk.Revit.UI.UIDocument uidoc, Floor f, Edge edge, double len, int n)
        {
            ClipFloorByDisAndNum clip = new ClipFloorByDisAndNum(f);
            clip.edgeline = edge.AsCurve() as Line;
            clip.length = len;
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

            //得到移动向量
            XYZ vector = XYZ.Zero;
            // Direction × Z is horizontal and perpendicular to the edge, turned into the floor below.
            vector = edgeline.Direction.CrossProduct(XYZ.BasisZ);
            vector = vector.Normalize();
            TurnIntoFloor(fg.GetEdge().SelectMany(e => e.Tessellate()), ref startline, ref vector);
            vector = vector.Multiply(length);

            for (int i = 0; i < num; i++)
            {
                Line line = TransLine(startline, vector);
                lines.Add(line);

                startline = line;
            }
            return lines;
        }

        /// <summary>
        /// 调整开始的边
        /// </summary>
        private Line AdjustStartEdge(double z)
        {
            // Drops the edge onto height z so the generated lines share the face's plane.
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
            // Stops at the first boundary edge that overlaps the line; a line inside the face that
            // touches no edge gives false.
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
            // Moves a copy of the line by vector, leaving its length and direction unchanged.
            Transform transform = Transform.CreateTranslation(vector);
            Line line2 = line.CreateTransformed(transform) as Line;
            return line2;
        }
    }
}
