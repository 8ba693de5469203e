/*
 * Converts a floor's top face to Clipper's integer paths, subtracts strips built from the clip
 * lines, and turns each resulting polygon with its holes back into line loops at the floor's top
 * height. CreateFloor builds one floor per polygon and adds its holes as openings. Execute deletes
 * the source floor only when at least one floor was built. clipLines starts empty and is read only
 * in Execute, so it must be filled before Execute runs. Coordinates are multiplied by offset on
 * the way in and divided by it on the way out, so both directions share the factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using ClipperLib;
using PartialCut;

namespace LorroVel.ClipFloor.ClipperTool
{
    /// <summary>
    /// Splits a floor by subtracting a thin strip along each clip line from its top outline, then
    /// builds one new floor per remaining piece in place of the source floor. Execute creates
    /// elements, so it needs an open transaction.
    /// </summary>
    public abstract class ClipFloorTool
    {
        /// <summary>
        /// 只是存储carve的文档
        /// </summary>
        protected Document mydoc;
        protected Floor floor;
        protected List<Line> clipLines = new List<Line>();
        /// <summary>
        /// Strip width in feet, set by the public constructor from a millimetre value.
        /// </summary>
        protected double scale;
        //最终确认的精度误差值
        private int offset = 10000;
        //这是给dynamo用的函数
        public abstract List<Line> GetClipLine();

        /// <summary>
        /// Leaves floor null and scale zero; a subclass using it must set floor before Execute,
        /// which reads it first.
        /// </summary>
        protected ClipFloorTool()
        {
        }

        public ClipFloorTool(Floor f)
        {
            floor = f;
            // LookupParameter returns null when the floor has no parameter of that name, and this
            // line then throws.
            string xa = f.LookupParameter("ConstructionType").AsValueString();
            if (xa == null)
            {
                xa = "50";
            }
            // The ConstructionType value string must be a whole number or Convert.ToInt32 throws.
            // It is the strip width in millimetres; a missing value falls back to 50, which gives
            // 50 / 304.8 ≈ 0.164 ft.
            scale = Convert.ToInt32(xa) / 304.8;
        }

        /// <summary>
        /// 切割方向朝向楼板：边的方向可能朝任一头，朝外时把起始边和切割方向都反过来
        /// </summary>
        protected static void TurnIntoFloor(IEnumerable<XYZ> floorPoints, ref Line startline, ref XYZ vector)
        {
            // Sums each floor point's offset from the line start projected on the direction; a
            // negative sum means most of the floor lies behind the line. For example, direction
            // (1,0,0), a start at the origin and points at X -2 and -3 give -5, so the line and
            // the vector are both reversed.
            XYZ start = startline.GetEndPoint(0), direction = vector;
            if (floorPoints.Sum(p => (p - start).DotProduct(direction)) < 0)
            {
                startline = startline.CreateReversed() as Line;
                vector = vector.Negate();
            }
        }

        public void Execute()
        {
            Face floorF = GetFloorFace(floor);
            List<List<Curve>> resultBoundLoops = GetBoundaryLoops(floorF);
            var floorIntPoints = AddElemToSubjects(resultBoundLoops);
            var clipLinesIntPoints = AddElemToClips(clipLines);
            var solution = new List<List<List<IntPoint>>>();
            PolyTree tree = new PolyTree();
            Clipper curve = new Clipper();
            // Subject and clip paths are closed; with even-odd filling, an area covered by two
            // overlapping strips counts as outside the clip and is not subtracted.
            curve.AddPaths(floorIntPoints, PolyType.ptSubject, true);
            curve.AddPaths(clipLinesIntPoints, PolyType.ptClip, true);
            curve.Execute(ClipType.ctDifference, tree, PolyFillType.pftEvenOdd, PolyFillType.pftEvenOdd);
            // Each top-level node becomes one polygon, with its outer contour first and its direct
            // children's contours after it as holes; CreateFloor relies on that order.
            foreach (PolyNode node in tree.Childs)
            {
                List<List<IntPoint>> polygon = new List<List<IntPoint>>();
                polygon.Add(node.Contour);
                foreach (PolyNode hole in node.Childs)
                {
                    polygon.Add(hole.Contour);
                }
                solution.Add(polygon);
            }
            // All pieces are placed at the top of the floor's box.
            double z = floor.get_BoundingBox(null).Max.Z;
            var solutionLoops = PolygonToLoops(solution, z);
            // The pieces replace the source floor.
            if (CreateFloor(floor.Document, floor, solutionLoops).Count > 0)
            {
                floor.Document.Delete(floor.Id);
            }
        }

        /// <summary>
        /// 获得最外层面
        /// </summary>
        private Face GetFloorFace(Floor floor)
        {
            Document doc = floor.Document;
            var faces = doc.GetElement(floor.Id)
                .GetSolids()[0]
                .Faces
                .OfType<Face>()
                .ToList();
            // The result must point up within 0.0001 and match the largest face area within
            // 0.0001; no match gives null, and two matches make SingleOrDefault throw.
            double area = faces.Max(e => e.Area);

            Face resultFace = faces.SingleOrDefault(e =>
              Math.Abs(e.ComputeNormal(UV.Zero).Z - 1) < 0.0001
              && Math.Abs(e.Area - area) < 0.0001);
            return resultFace;
        }

        /// <summary>
        /// 获取boundary
        /// </summary>
        private List<List<Curve>> GetBoundaryLoops(Face face)
        {
            List<List<Curve>> resultCurveListList = new List<List<Curve>>();
            foreach (EdgeArray edgeArray in face.EdgeLoops)
            {
                List<Curve> curveList = new List<Curve>();
                foreach (Edge edge in edgeArray)
                {
                    Curve curve = edge.AsCurve();
                    curveList.Add(curve);
                }
                resultCurveListList.Add(curveList);
            }
            return resultCurveListList;
        }

        /// <summary>
        /// 把曲线添加到交集面内
        /// </summary>
        private List<List<IntPoint>> AddElemToSubjects(List<List<Curve>> curveListList)
        {
            List<List<IntPoint>> resultPathsList = new List<List<IntPoint>>();
            foreach (var curveList in curveListList)
            {
                List<IntPoint> pathList = new List<IntPoint>();
                List<XYZ> pointList = new List<XYZ>();
                foreach (var curve in curveList)
                {
                    // Each curve's first tessellated point is skipped because it equals the
                    // previous curve's end; for example, a square's four edges add its four
                    // corners once each, and the loop closes on itself.
                    var allPoints = curve.Tessellate();
                    int count = 0;
                    foreach (var point in allPoints)
                    {
                        if (count != 0)
                        {
                            pointList.Add(point);
                        }
                        count++;
                    }
                }
                foreach (var point in pointList)
                {
                    // Rounding to 4 decimals fits offset: 1.23456 becomes 1.2346 and then 12346
                    // Clipper units. Z is rounded, but PointToIntPoint keeps only X and Y.
                    var pointFEet = new XYZ(
                        Math.Round(point.X, 4),
                        Math.Round(point.Y, 4),
                        Math.Round(point.Z, 4)
                        );
                    pathList.Add(PointToIntPoint(pointFEet));
                }
                // Paths for which Clipper.Orientation returns false are reversed, so every subject
                // loop, outer or hole, ends up with the same winding.
                if (!Clipper.Orientation(pathList))
                {
                    pathList.Reverse();
                }
                resultPathsList.Add(pathList);
            }
            return resultPathsList;
        }

        /// <summary>
        /// 添加需要carve的线到裁剪面内
        /// </summary>
        private List<List<IntPoint>> AddElemToClips(List<Line> clipLines)
        {
            List<List<IntPoint>> resultPathsList = new List<List<IntPoint>>();
            foreach (var lineMax in clipLines)
            {
                XYZ XYZ1 = lineMax.GetEndPoint(0);
                XYZ XYZ2 = lineMax.GetEndPoint(1);
                // The strip's corners are the two endpoints plus the same endpoints shifted by
                // scale along the rotated unit direction, so the strip is scale wide.
                var newdirection = ClipGeometryUtils.Rotate90(XYZ1 - XYZ2).Normalize();
                XYZ XYZ3 = XYZ1 + newdirection * scale;
                XYZ XYZ4 = XYZ2 + newdirection * scale;
                List<IntPoint> IntPointlist = new List<IntPoint>();
                // The corners are added as 1, 2, 4, 3 so the path runs around the strip instead of
                // crossing itself.
                IntPointlist.Add(PointToIntPoint(XYZ1));
                IntPointlist.Add(PointToIntPoint(XYZ2));
                IntPointlist.Add(PointToIntPoint(XYZ4));
                IntPointlist.Add(PointToIntPoint(XYZ3));
                resultPathsList.Add(IntPointlist);
            }
            return resultPathsList;
        }

        /// <summary>
        /// 把点转化为IntPoint
        /// </summary>
        private IntPoint PointToIntPoint(XYZ point)
        {
            return new IntPoint(
                point.X * offset,
                point.Y * offset);
        }

        /// <summary>
        /// 把polygon转化为CurveLoop
        /// </summary>
        public List<List<List<Curve>>> PolygonToLoops(List<List<List<IntPoint>>> pygListList, double z)
        {
            List<List<List<Curve>>> resultCurveListListList = new List<List<List<Curve>>>();
            foreach (var pygList in pygListList)
            {
                List<List<Curve>> curveListList = new List<List<Curve>>();
                foreach (var list in pygList)
                {
                    List<Curve> curveList = new List<Curve>();
                    List<XYZ> pointList = new List<XYZ>();
                    foreach (var point in list)
                    {
                        // Dividing by offset returns to feet, and every point takes the same z, so
                        // each piece is flat.
                        var xyz = new XYZ(
                            Math.Round(point.X / (double)offset, 4),
                            Math.Round(point.Y / (double)offset, 4),
                            Math.Round(z, 4));
                        pointList.Add(xyz);
                    }
                    int a = pointList.Count;
                    for (int i = 0; i < a; i++)
                    {
                        curveList.Add(Line.CreateBound(pointList[i], pointList[(i + 1) % a]));
                    }

                    curveListList.Add(curveList);
                }
                resultCurveListListList.Add(curveListList);
            }
            return resultCurveListListList;
        }

        /// <summary>
        /// 生成楼板
        /// </summary>
        private List<Floor> CreateFloor(Document doc, Floor clipFloor,
            List<List<List<Curve>>> newBoundaryLoopsList)
        {
            List<Floor> resultFloorList = new List<Floor>();
            Level level = doc.GetElement(floor.LevelId) as Level;

            //地板类型
            Parameter conTypeParm = clipFloor.get_Parameter(
                BuiltInParameter.ELEM_TYPE_PARAM);

            // The type comes from the source floor's type parameter, so every piece keeps its
            // floor type.
            int typeId = conTypeParm.AsElementId().IntegerValue;
            FloorType conType = doc.GetElement(
                new ElementId(typeId)) as FloorType;
            foreach (var newBoundaryLoops in newBoundaryLoopsList)
            {
                // A piece that throws is skipped and the other pieces are still created.
                try
                {
                    Floor newClipFloor = null;
                    int a = newBoundaryLoops.Count;
                    for (int i = 0; i < a; i++)
                    {
                        CurveArray curveArray = ListToArray(newBoundaryLoops[i]);
                        // The first loop of a polygon is its outer contour and creates the floor,
                        // whose height offset is copied from the source floor; later loops are
                        // holes and are cut as openings in it.
                        if (i == 0)
                        {
                            newClipFloor = doc.Create.NewFloor(curveArray, conType, doc.GetElement(floor.LevelId) as Level, false);
                            newClipFloor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).Set(clipFloor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble());
                        }
                        else
                        {
                            doc.Create.NewOpening(newClipFloor, curveArray, false);
                        }
                    }
                    resultFloorList.Add(newClipFloor);
                }
                catch (Exception ex)
                {
                }
            }
            return resultFloorList;
        }

        /// <summary>
        /// list转化为循环线集合
        /// </summary>
        private CurveArray ListToArray(List<Curve> curveList)
        {
            CurveArray result = new CurveArray();
            curveList.ForEach(e => result.Append(e));
            return result;
        }
    }
}
