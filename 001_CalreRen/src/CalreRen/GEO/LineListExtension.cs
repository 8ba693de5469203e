/*
 * Geometry helpers over lists of Revit lines. They derive a span line through a point from
 * qualifying line midpoints, collect distinct endpoints, flatten curves and edges into straight
 * chords, and merge grouped lines in place. The chord methods share a fixed 10-segment sampling.
 * GetThroughLine relies on CreateCAByPoints to chain its sorted points into consecutive segments.
 */
using Autodesk.Revit.DB;
using CalreRen.GEO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CalreRen.GEO
{
    public static class LineListExtension
    {
        /// <summary>
        /// Takes the midpoint of each line for which CheckPointOnProjectPointAndLine against point
        /// ± direction returns 3, sorts the midpoints by X and chains them. The result runs from
        /// the leftmost to the rightmost midpoint. A chained segment that hits the horizontal probe
        /// through point (1000 units each way) moves the start to the hit if it is at or left of
        /// point, otherwise the end. Example: midpoints at X 1, 3, 8, 10, point (5, 2), and segment
        /// (3,0)-(8,4) hitting at (5.5, 2) gives the X=1 midpoint to (5.5, 2).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line GetThroughLine(this List<Line> lines, XYZ point, XYZ direction)
        {
            List<XYZ> list = new List<XYZ>();
            foreach (var line in lines)
            {
                XYZ pt = XYZ.Zero;
                if (line.CheckPointOnProjectPointAndLine(point.Add(direction), point.Subtract(direction)) != 3) continue;
                pt = line.GetMiddlePointUseIn();
                list.Add(pt);
            }
            var linePoints = list.OrderBy(x => x.X).ToList();
            XYZ p3 = new XYZ(point.X - 1000, point.Y, point.Z);
            XYZ p4 = new XYZ(point.X + 1000, point.Y, point.Z);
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
                    if (point.X >= res1.X)
                    { min = res1; }
                    else { max = res1; }
                }
            }
            return Line.CreateBound(min, max);
        }

        /// <summary>
        /// 获取直线的点集；
        /// </summary>
        /// <param name="lines">直线</param>
        /// <returns>点集</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<XYZ> GetLinesPoint(this List<Line> lines)
        {
            // Endpoints are kept in first-seen order, and a point within XYZ.IsAlmostEqualTo of
            // one already kept is skipped. So (0,0)-(1,0) and (1,0)-(2,0) yield three points.
            List<XYZ> list = new List<XYZ>();
            foreach (var item in lines)
            {
                XYZ p1 = item.GetEndPoint(0);
                XYZ p2 = item.GetEndPoint(1);
                if (!list.Where(a => a.IsAlmostEqualTo(p1)).Any())
                {
                    list.Add(p1);
                }
                if (!list.Where(a => a.IsAlmostEqualTo(p2)).Any())
                {
                    list.Add(p2);
                }
            }
            return list;
        }

        /// <summary>
        /// 将Curve转化为line，首先通过是否为弧判断curve是直线还是弧线，若为弧线则翻译为直线，返回只有一条直线的list
        /// </summary>
        /// <param name="curve"></param>
        /// <returns>返回直线的List</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Line> TransformToLines(this Curve curve)
        {
            // A Line comes back as the same object in a one-item list. Any other curve becomes 10
            // chords between normalized parameters 0, 0.1, …, 1.0, so the chords start and end at
            // the curve's endpoints whatever its size.
            bool iscurv = curve is Line;
            if (iscurv)
            {
                return new List<Line>() { curve as Line };
            }
            List<Line> lines = new List<Line>();
            int n = 10;
            for (int i = 0; i < n; i++)
            {
                XYZ p1 = curve.Evaluate((i + 0.0) / n, true);
                XYZ p2 = curve.Evaluate((i + 1.0) / n, true);
                var line = Line.CreateBound(p1, p2);
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// 将CurveArray转化为CurveList，然后通过CurveList.TransformToLine()方法将曲线翻译成线
        /// </summary>
        /// <param name="curveList"></param>
        /// <returns>返回线的列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Line> TranformToLines(this List<Curve> curveList)
        {
            List<Line> list = new List<Line>();
            foreach (var item in curveList)
            {
                List<Line> templist = item.TransformToLines();
                foreach (var li in templist)
                {
                    list.Add(li);
                }
            }
            return list;
        }

        /// <summary>
        /// Edges are treated like curves in TransformToLines: a straight edge gives its line, and
        /// any other edge gives 10 chords between edge parameters 0 and 1 in steps of 0.1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Line> TranformToLines(this EdgeArray ea)
        {
            List<Line> lines = new List<Line>();
            foreach (Edge ed in ea)
            {
                if (ed.AsCurve() is Line)
                {
                    Line l = ed.AsCurve() as Line;
                    lines.Add(l);
                }
                else
                {
                    int n = 10;
                    for (int i = 0; i < n; i++)
                    {
                        XYZ p1 = ed.Evaluate((i + 0.0) / n);
                        XYZ p2 = ed.Evaluate((i + 1.0) / n);
                        var line = Line.CreateBound(p1, p2);
                        lines.Add(line);
                    }
                }
            }
            return lines;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CleanLines(this List<Line> lineList)
        {
            // Lines are grouped by GetLinePara and each group is sorted by the X of GetLeftPoint.
            // Each group is then replaced in place by one line between the group's two endpoints
            // lying farthest apart along its direction, bridging any gaps. Groups keep the order
            // in which they first appear.
            var newLineList = lineList.GroupBy(x => x.GetLinePara(), x => x).
                Select(g => g.OrderBy(c => c.GetLeftPoint().X).ToList()).ToList();
            // Clearing here works only because the groups were materialized with ToList above; a
            // deferred query would read the emptied list.
            lineList.Clear();
            foreach (var newLineGroup in newLineList)
            {
                XYZ dir = newLineGroup[0].Direction;
                // Sorting the endpoints by their dot product with the first line's direction finds
                // the two extremes whether the group's lines point the same way or opposite ways.
                // For example, (0,0)-(1,0) and (5,0)-(3,0) project to 0, 1, 5, 3 and merge into
                // (0,0)-(5,0).
                var pts = newLineGroup.SelectMany(l => new[] { l.GetEndPoint(0), l.GetEndPoint(1) })
                    .OrderBy(p => p.DotProduct(dir)).ToList();
                lineList.Add(Line.CreateBound(pts[0], pts[pts.Count - 1]));
            }
            return;
        }
    }
}
