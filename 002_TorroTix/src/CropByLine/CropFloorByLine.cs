/*
 * Splits a Revit floor along picked lines by polygon clipping. executeCrop turns the floor's
 * largest upward face into integer Clipper polygons, turns each line into a thin strip, subtracts
 * the strips, and rebuilds every resulting piece as a new floor with openings for its holes.
 * PointToIntPoint and ToLoop scale between feet and integers by the same factor. The original
 * floor is deleted only when the cut yields at least two pieces, and only after the new floors are
 * built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ClipperLib;

namespace CropByLine
{
    public partial class CropFloorByLine
    {
        private Document doc;
        /// <summary>
        /// 需要裁剪的楼板
        /// </summary>
        private Floor cropFloor;
        /// <summary>
        /// 用于裁剪的线
        /// </summary>
        private List<Line> selectLines;
        /// <summary>
        /// Read from the original floor in the constructor, and its value is copied to each new
        /// floor, so that read must stay ahead of the Delete call.
        /// </summary>
        private Parameter hOffsetParamterInitial;
        private XYZ faceNormal;
        /// <summary>
        /// 用于处理的几何多边形(subject)
        /// </summary>
        private List<List<IntPoint>> subjects;
        /// <summary>
        /// 用于处理的几何多边形(clip)
        /// </summary>
        private List<List<IntPoint>> clips;
        /// <summary>
        /// 所有Floor合并运算的结果
        /// </summary>
        private PolyTree solution;

        private double scale = 1;                 //scaling factor
        private double offset;

        private const double _minimumSlope = 0.3; //default tolerance for grading floors

        /// <summary>
        /// Factor from feet to integers: 1 ft becomes 100000 units, so coordinates keep 0.00001 ft
        /// (about 0.003 mm).
        /// </summary>
        private const int contOffset = 1000 * 100;

        public CropFloorByLine(Document idoc, Element elem, IList<Line> iselectLines)
        {
            doc = idoc;
            cropFloor = elem as Floor;
            selectLines = iselectLines.ToList();
            hOffsetParamterInitial = cropFloor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
        }

        /// <summary>
        /// 用剪切线切开楼板：顶面轮廓为 subject，每条剪切线向一侧偏出 1 mm 的细长条为 clip，
        /// 求差后每一块建成新楼板（类型、标高、偏移同原楼板）；切成多块时删除原楼板。
        /// </summary>
        public void executeCrop()
        {
            Face topFace = GetTopFace();
            faceNormal = topFace.ComputeNormal(new UV(0, 0));
            double z = topFace.Evaluate(new UV(0, 0)).Z;
            // Strip width is 1 mm in feet, which PointToIntPoint turns into about 328 integer
            // units (0.0032808 × 100000, rounded).
            offset = 1 / 304.8;

            subjects = new List<List<IntPoint>>();
            foreach (EdgeArray edgeArray in topFace.EdgeLoops)
            {
                List<IntPoint> path = new List<IntPoint>();
                foreach (Edge edge in edgeArray)
                {
                    IList<XYZ> pts = edge.AsCurve().Tessellate();
                    // Starts at 1 because each edge's first point repeats the previous edge's last
                    // point in the loop.
                    for (int i = 1; i < pts.Count; i++)
                        path.Add(PointToIntPoint(pts[i]));
                }
                if (!Clipper.Orientation(path))
                    path.Reverse();
                subjects.Add(path);
            }

            clips = new List<List<IntPoint>>();
            foreach (Line line in selectLines)
            {
                XYZ p0 = new XYZ(line.GetEndPoint(0).X, line.GetEndPoint(0).Y, z);
                XYZ p1 = new XYZ(line.GetEndPoint(1).X, line.GetEndPoint(1).Y, z);
                // The line direction crossed with the upward normal gives a horizontal
                // perpendicular of length offset. The clip is then a 1 mm strip on one side of the
                // line and only as long as the line, so a line that stops short of the floor edge
                // cuts no piece free.
                XYZ side = (p1 - p0).CrossProduct(faceNormal).Normalize() * offset;
                clips.Add(new List<IntPoint> { PointToIntPoint(p0), PointToIntPoint(p1), PointToIntPoint(p1 + side), PointToIntPoint(p0 + side) });
            }

            solution = new PolyTree();
            Clipper clipper = new Clipper();
            clipper.AddPaths(subjects, PolyType.ptSubject, true);
            clipper.AddPaths(clips, PolyType.ptClip, true);
            clipper.Execute(ClipType.ctDifference, solution, PolyFillType.pftEvenOdd, PolyFillType.pftEvenOdd);
            // Fewer than two outer contours means the strips split nothing, so the floor is left
            // as it was.
            if (solution.Childs.Count < 2)
                return;

            FloorType floorType = doc.GetElement(cropFloor.GetTypeId()) as FloorType;
            Level level = doc.GetElement(cropFloor.LevelId) as Level;
            foreach (PolyNode node in solution.Childs)
            {
                Floor newFloor = doc.Create.NewFloor(LoopToArray(ToLoop(node.Contour, z)), floorType, level, false);
                newFloor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).Set(hOffsetParamterInitial.AsDouble());
                foreach (PolyNode hole in node.Childs)
                    doc.Create.NewOpening(newFloor, LoopToArray(ToLoop(hole.Contour, z)), false);
            }
            doc.Delete(cropFloor.Id);
        }

        /// <summary>
        /// 楼板最大的朝上的面
        /// </summary>
        private Face GetTopFace()
        {
            List<Face> faces = new List<Face>();
            foreach (GeometryObject go in cropFloor.get_Geometry(new Options()))
            {
                if (go is Solid s)
                    faces.AddRange(s.Faces.Cast<Face>());
            }
            // Keeps faces whose normal at UV (0,0) has a Z within 0.0001 of 1, which means they
            // point straight up, and takes the largest of them. First throws if the floor has no
            // such face, as with a sloped floor.
            return faces.Where(f => Math.Abs(f.ComputeNormal(new UV(0, 0)).Z - 1) < 0.0001).OrderByDescending(f => f.Area).First();
        }

        private IntPoint PointToIntPoint(XYZ point)
        {
            return new IntPoint(Math.Round(point.X * scale * contOffset), Math.Round(point.Y * scale * contOffset));
        }

        private CurveLoop ToLoop(List<IntPoint> path, double z)
        {
            List<XYZ> pts = path.Select(p => new XYZ(p.X / (scale * contOffset), p.Y / (scale * contOffset), z)).ToList();
            CurveLoop loop = new CurveLoop();
            for (int i = 0; i < pts.Count; i++)
                loop.Append(Line.CreateBound(pts[i], pts[(i + 1) % pts.Count]));
            return loop;
        }

        private CurveArray ListToArray(CurveLoop loop)
        {
            CurveArray array = new CurveArray();
            foreach (Curve curve in loop)
                array.Append(curve);
            return array;
        }

        #region CurveLoop转CurveArray

        private CurveArray LoopToArray(CurveLoop loop) => ListToArray(loop);

        #endregion
    }
}
