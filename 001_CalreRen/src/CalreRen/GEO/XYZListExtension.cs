/*
 * Helpers for lists of Revit XYZ points. They cover collinearity and vertex tests, orientation
 * checks and reordering, and conversion of point chains into lines, curve arrays and curve loops.
 * They also remove short segments, compute area, test point-in-polygon, split lists into chunks
 * and apply transforms. Area and containment go through Clipper using the millimetre integer
 * conversion from OffsetExtensionMethod, so they work in XY only at whole-millimetre resolution.
 * Orientation and length thresholds come from THEoptionJD settings shared across these methods.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CalreRen.GEO
{
    public static class XYZListExtension
    {
        private const double Tolerance = 0.0001;

        /// <summary>
        /// Returns true when point lies on the infinite line through lineBound's endpoints,
        /// including beyond either end, but not on an endpoint itself. The cross product of two
        /// unit vectors has the size of the sine of the angle between them, so tolerance bounds
        /// that angle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInLine(this XYZ point, Line lineBound, double tolerance = Tolerance)
        {
            var startPoint = lineBound.GetEndPoint(0);
            var endPoint = lineBound.GetEndPoint(1);
            var lineVector = endPoint.Subtract(startPoint).Normalize();
            var pointTempVector = point.Subtract(startPoint).Normalize();
            var oper = lineVector.CrossProduct(pointTempVector);
            return oper.IsAlmostEqualTo(XYZ.Zero, tolerance) && !startPoint.IsAlmostEqualTo(point) && !endPoint.IsAlmostEqualTo(point);
        }

        /// <summary>
        /// Returns Clipper's signed area in square feet, with the sign following the ring's
        /// orientation. Coordinates are truncated to millimetres first: a 1 ft square becomes 304 ×
        /// 304 mm, and 92416 / 304.8² ≈ 0.9948 sq ft.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetAreaByPoints(this List<XYZ> points)
        {
            List<ClipperLib.IntPoint> clipperList = new List<ClipperLib.IntPoint>();

            foreach (var item in points)
            {
                clipperList.Add(new ClipperLib.IntPoint(item.X.ConvertFeetToInt(), item.Y.ConvertFeetToInt()));
            }
            double scale = 304.8;
            double area = ClipperLib.Clipper.Area(clipperList) / (scale * scale);
            return area;
        }

        /// <summary>
        /// Returns a new list with every Z replaced; the input list is unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<XYZ> SetZValue(this List<XYZ> points, double zValue)
        {
            List<XYZ> newPts = new List<XYZ>();
            foreach (var item in points)
            {
                XYZ pt = new XYZ(item.X, item.Y, zValue);
                newPts.Add(pt);
            }
            return newPts;
        }

        /// <summary>
        /// Reverses the list in place only when OrderByXY.IsClockwise's result differs from
        /// THEoptionJD.isClockwise, so that afterwards the two agree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderPointsCCW(this List<XYZ> points)
        {
            bool clockwise = OrderByXY.IsClockwise(points);
            if (!clockwise == THEoptionJD.isClockwise)
            {
                points.Reverse();
            }
            return;
        }

        /// <summary>
        /// 将点集合转换成clipper的line，并生成clipper的CurveArray
        /// </summary>
        /// <param name="points"></param>
        /// <returns>CurveArray</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CurveArray CreateCAByPoints(this List<XYZ> points)
        {
            List<ClipperLib.IntPoint> polygon = points.Select(a => new ClipperLib.IntPoint(a.X.ConvertFeetToInt(), a.Y.ConvertFeetToInt())).ToList();
            bool isClockwise = ClipperLib.Clipper.Orientation(polygon);

            // Builds an open chain in which each point joins the next, with no segment from last
            // back to first. So n points give n − 1 lines and fewer than two give an empty array.
            // The two-point branch yields the same single line the loop would.
            CurveArray ca = new CurveArray();
            if (points.Count() == 2)
            {
                var iLine = Line.CreateBound(points[0], points[1]);
                ca.Append(iLine);
                return ca;
            }
            for (int i = 1; i < points.Count(); i++)
            {
                Line iLine = Line.CreateBound(points[i - 1], points[i]);
                ca.Append(iLine);
            }
            return ca;
        }

        /// <summary>
        /// 清除CurveLoop中较短的Curve；
        /// </summary>
        /// <param name="loop"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CurveLoop ClearCurveLoop(this CurveLoop loop)
        {
            // Rebuilds the loop in three passes: orientation, arc replacement, then a length
            // filter. If IsCounterclockwise about the plane normal differs from
            // THEoptionJD.isClockwise, the curves are taken in reverse order, each one is
            // reversed, and flag is negated. From then on flag equals THEoptionJD.isClockwise.
            List<Curve> curveList = new List<Curve>();
            List<Curve> filteredCurveList = new List<Curve>();
            CurveLoop curveLoop = new CurveLoop();
            // 判断是否是顺时针或者逆时针的，true为逆时针，false为顺时针
            var flag = loop.IsCounterclockwise(loop.GetPlane().Normal);
            // if not correct some of the whole loop to opposite direction
            if (flag != THEoptionJD.isClockwise)
            {
                flag = !flag;
                foreach (Curve curve in loop.Cast<Curve>().Reverse())
                {
                    Curve flipCurve = curve.CreateReversed();
                    curveLoop.Append(flipCurve);
                }
            }
            else
            {
                foreach (Curve curve in loop)
                {
                    curveLoop.Append(curve);
                }
            }

            foreach (Curve curve in curveLoop)
            {
                if (curve is Arc)
                {
                    Arc arc = curve as Arc;
                    XYZ endPtStart = arc.GetEndPoint(0);
                    XYZ endPtEnd = arc.GetEndPoint(1);
                    XYZ middlePt = arc.Evaluate(0.5, true);
                    // The Z of (mid − start) × (end − mid) is positive when the arc bends left in
                    // XY and negative when it bends right. An arc bending against flag (right when
                    // flag is true, left when it is false) is replaced by a line from its center
                    // along +X, twice its radius long.
                    XYZ vectorStart = middlePt.Subtract(endPtStart);
                    XYZ vectorEnd = endPtEnd.Subtract(middlePt);
                    XYZ crossProduct = vectorStart.CrossProduct(vectorEnd);
                    if (flag && (crossProduct.Z < 0))
                    {
                        XYZ center = arc.Center;
                        double radius = arc.Radius;
                        Line newLine = Line.CreateBound(center, center.Add(XYZ.BasisX.Multiply(2 * radius)));
                        curveList.Add(newLine);
                        continue;
                    }
                    if (!flag && (crossProduct.Z > 0))
                    {
                        XYZ center = arc.Center;
                        double radius = arc.Radius;
                        Line newLine = Line.CreateBound(center, center.Add(XYZ.BasisX.Multiply(2 * radius)));
                        curveList.Add(newLine);
                        continue;
                    }
                    /* else 返回原curve； */
                    curveList.Add(curve);
                    continue;
                }
                else
                {
                    curveList.Add(curve);
                    continue;
                }
            }

            foreach (var item in curveList)
            {
                // Length is measured between endpoints in XY only, so a vertical segment measures
                // 0. Only curves longer than THEoptionJD.minDistance survive, in loop order.
                double dis = System.Math.Sqrt(System.Math.Pow(item.GetEndPoint(0).X - item.GetEndPoint(1).X, 2) + System.Math.Pow(item.GetEndPoint(0).Y - item.GetEndPoint(1).Y, 2));
                if (dis > THEoptionJD.minDistance)
                {
                    filteredCurveList.Add(item);
                    continue;
                }
                continue;
            }

            CurveLoop cl = new CurveLoop();
            foreach (var item in filteredCurveList)
            {
                cl.Append(item);
            }
            return cl;
        }


        /// <summary>
        /// Splits region into chunks of 200 points. In each chunk, the chained segments are
        /// searched for the first one whose CheckPointOnProjectPointAndLine against point ±
        /// direction returns 3. Its midpoint, or XYZ.Zero when none qualifies, becomes that chunk's
        /// candidate. A 450-point region therefore gives three candidates, and a segment spanning
        /// two chunks is never tested.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line GetThroughLine(this List<XYZ> region, XYZ point, XYZ direction)
        {
            List<XYZ> list = new List<XYZ>();
            var regionSetsOrder = region.SplitList(200);
            foreach (var regionPoints in regionSetsOrder)
            {
                XYZ pt = XYZ.Zero;
                double pointX = point.X;
                double pointY = point.Y;
                double pointZ = point.Z;
                double directionX = direction.X;
                double directionY = direction.Y;
                double directionZ = direction.Z;
                XYZ p1 = new XYZ(pointX + directionX, pointY + directionY, pointZ + directionZ);
                XYZ p2 = new XYZ(pointX - directionX, pointY - directionY, pointZ - directionZ);
                var lines = regionPoints.CreateCAByPoints().Cast<Line>().ToList();
                foreach (var line in lines)
                {
                    if (line.CheckPointOnProjectPointAndLine(p1, p2) == 3)
                    {
                        pt = line.GetMiddlePointUseIn();
                        break;
                    }
                }
                list.Add(pt);
            }
            // Works as in the List<Line> version but along Y. The candidates are sorted by Y and
            // chained. A chained segment that hits the vertical probe through point moves the
            // start to the hit when it is at or below point.Y, otherwise the end.
            var linePoints = list.OrderBy(x => x.Y).ToList();
            XYZ p3 = new XYZ(point.X, point.Y - 1000, point.Z);
            XYZ p4 = new XYZ(point.X, point.Y + 1000, point.Z);
            Line l0 = Line.CreateBound(p3, p4);
            XYZ min = linePoints[0];
            XYZ max = linePoints.Last();
            CurveArray cal = linePoints.CreateCAByPoints();
            foreach (Curve cur in cal)
            {
                if (cur.CheckPointOnProjectPointAndLine(p3, p4) == 3)
                {
                    IntersectionResultArray icaf = new IntersectionResultArray();
                    cur.Intersect(l0, out icaf);
                    IntersectionResult irf = icaf.get_Item(0);
                    XYZ res1 = irf.XYZPoint;
                    if (point.Y >= res1.Y)
                    { min = res1; }
                    else { max = res1; }
                }
            }

            Line linePpp = Line.CreateBound(min, max);

            return linePpp;
        }

        /// <summary>
        /// 判断点是否在一个区域内，1为在区域内，0为在区域外，-1为在区域边界上；
        /// </summary>
        /// <param name="region"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetStateOfPoint(this List<XYZ> region, XYZ point)
        {
            // Only X and Y are tested, after truncation to whole millimetres, so a point less than
            // a millimetre off an edge can be reported as on the boundary.
            List<ClipperLib.IntPoint> viewboundpoint = new List<ClipperLib.IntPoint>();
            foreach (var item in region)
            {
                viewboundpoint.Add(new ClipperLib.IntPoint(item.X.ConvertFeetToInt(), item.Y.ConvertFeetToInt()));
            }
            int res = ClipperLib.Clipper.PointInPolygon(new ClipperLib.IntPoint(point.X.ConvertFeetToInt(), point.Y.ConvertFeetToInt()), viewboundpoint);

            return res;
        }

        /// <summary>
        /// Compares every vertex using XYZ.IsAlmostEqualTo at THEoptionJD.Precision, so Z counts
        /// too; an empty polygon gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPointOnVertex(this List<XYZ> polygon, XYZ point)
        {
            foreach (var item in polygon)
            {
                if (item.IsAlmostEqualTo(point, THEoptionJD.Precision))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 将一个由Xyz键表组成的平面区域转化为由Line组成的列表
        /// </summary>
        /// <param name="profile">点组</param>
        /// <returns>直线列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Line> CreateProfileLines(this List<XYZ> profile)
        {
            // Chains consecutive points into lines, dropping any shorter than
            // THEoptionJD.Precision. It then closes the ring if the last kept line does not end at
            // the first one's start. Four square corners give three lines plus a closing one; with
            // the first corner repeated at the end they give four lines and no closing one. At
            // least one line must be kept, or the indexing below throws.
            List<Line> lines = new List<Line>();
            for (int i = 1; i < profile.Count; i++)
            {
                Line li = Line.CreateBound(profile[i - 1], profile[i]);
                if (li is null)
                {
                    continue;
                }
                if (li.ApproximateLength < THEoptionJD.Precision)
                {
                    continue;
                }
                lines.Add(li);
            }
            //create a line between the last and the first point
            if (!lines[lines.Count - 1].GetEndPoint(1).IsAlmostEqualTo(lines[0].GetEndPoint(0)))
            {
                Line lo = Line.CreateBound(lines[lines.Count - 1].GetEndPoint(1), lines[0].GetEndPoint(0));
                if (!(lo is null))
                {
                    if (lo.ApproximateLength > THEoptionJD.Precision)
                    {
                        lines.Add(lo);
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// Sums the cross products of consecutive position vectors, wrapping from last to first.
        /// The Z of that sum is twice the signed XY area, and normalizing keeps its sign, so the
        /// method returns true for a ring running counterclockwise seen from +Z. Example: (0,0),
        /// (1,0), (1,1), (0,1) sum to (0,0,2), giving true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCCW(this List<XYZ> profile)
        {
            var exlen = profile.Count;
            XYZ sum = new XYZ(0, 0, 0);
            for (int i = 0; i < exlen; i++)
            {
                var current = profile[i];
                var next = profile[(i + 1) % exlen];
                XYZ cross = current.CrossProduct(next);
                sum = sum.Add(cross);
            }
            var norm = sum.Normalize();
            var dot = norm.DotProduct(XYZ.BasisZ);
            return dot > 0.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CurveLoop CreateCurveLoop(this List<XYZ> itemProfile)
        {
            List<Line> itemLines = itemProfile.CreateProfileLines();
            CurveLoop itemCurveLoop = new CurveLoop();
            foreach (var item in itemLines)
            {
                itemCurveLoop.Append(item);
            }
            return itemCurveLoop;
        }

        /// <summary>
        /// Returns new points mapped with OfPoint, so translation applies as well as rotation; the
        /// input list is not changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<XYZ> CreateTransformed(this List<XYZ> xyzList, Transform transform)
        {
            List<XYZ> transformPointList = new List<XYZ>();
            for (int i = 0; i < xyzList.Count; i++)
            {
                XYZ item = xyzList[i];
                XYZ pt = transform.OfPoint(item);
                transformPointList.Add(pt);
            }
            return transformPointList;
        }

        /// <summary>
        /// Removes, in place, the first point of any consecutive pair shorter than
        /// THEoptionJD.minDistance. After a removal the index still advances, so the pair formed by
        /// the shift is skipped in that pass. The outer loop therefore repeats whole passes until
        /// one finds no short pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearShortList(this List<XYZ> xyzList)
        {
            while (true)
            {
                bool hasShortLine = false;
                for (int i = 1; i < xyzList.Count; i++)
                {
                    if (Line.CreateBound(xyzList[i - 1], xyzList[i]).Curve2Length() < THEoptionJD.minDistance)
                    {
                        hasShortLine = true;
                        xyzList.Remove(xyzList[i - 1]);
                    }
                }
                if (hasShortLine == false)
                    break;
            }
        }

        /// <summary>
        /// 按每组 count 个点把点集分段（最后一段可能不足 count 个）
        /// </summary>
        public static IEnumerable<List<XYZ>> SplitList(this List<XYZ> points, int count)
        {
            // Runs lazily, with each chunk copied by GetRange only as enumeration reaches it. 450
            // points with count 200 give chunks of 200, 200 and 50.
            for (int i = 0; i < points.Count; i += count)
            {
                yield return points.GetRange(i, Math.Min(count, points.Count - i));
            }
        }

        /// <summary>
        /// Z 值最大的点
        /// </summary>
        public static XYZ MaxZPt(this List<XYZ> points)
        {
            // The sort is stable, so the first of several equally high points is returned; an
            // empty list throws.
            return points.OrderByDescending(p => p.Z).First();
        }
    }
}
