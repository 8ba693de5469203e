/*
 * Helpers for Revit Line objects. They lengthen both ends, intersect the infinite line with a
 * plane, compare two lines, combine segments into their overall span along a local axis, and
 * flatten endpoints to a given Z. Every helper that returns a line builds a new bound line with
 * Line.CreateBound.
 */
namespace ZenneTix
{
    #region Namespaces
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.DB;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    #endregion

    internal static class LineMethod
    {
        /// <summary> 扩展线 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line Extend(this Line line, double length)
        {
            // Each end moves length units outward, so the line grows by twice length; for example,
            // a 10 ft line with length 1 becomes 12 ft.
            var start = line.GetEndPoint(0)-  length * line.Direction.Normalize();
            var end = line.GetEndPoint(1) + length * line.Direction.Normalize();
            return Line.CreateBound(start, end);
        }

        /// <summary> 与平面相交 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ GetIntersectWithPlane(this Line line, Plane plane)
        {
            var pt1 = line.GetEndPoint(0);
            var direction = line.Direction;
            var planeOrigin = plane.Origin;
            // Solves n·(p1 + t·d − o) = 0 for t, so the infinite line is used and the result can
            // lie outside the segment.
            var dot = plane.Normal.DotProduct(direction);
            var numerator = plane.Normal.DotProduct(pt1 - planeOrigin);
            // For example, the plane z = 0 with an upward normal and a line from (0,0,5) with
            // direction (0,0,−1): numerator 5, dot −1, t = 5, giving (0,0,0). When the line is
            // parallel to the plane, dot is 0 and the double division gives non-finite values.
            var t = -1 * (numerator / dot);
            return pt1 + t * direction;
        }

        /// <summary> 线是否相等 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEqual(this Line line1, Line line2)
        {
            // Requires the lines not to be Disjoint and both endpoints, in the same order, to
            // match within 0.0003 on each axis.
            var result = line1.Intersect(line2) == SetComparisonResult.Disjoint;
            return !result && line1.GetEndPoint(0).IsNearTo(line2.GetEndPoint(0), 0) && line1.GetEndPoint(1).IsNearTo(line2.GetEndPoint(1), 0);
        }

        /// <summary> 合并共线的线段 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line OverLap(this Line line1, Line line2)
        {
            // Each endpoint is mapped by the inverse of this transform and reduced to its local Z.
            // The lowest and highest values are then mapped back with the transform.
            var transform = line1.GetEndPoint(0).GetTransFormToXY(line1.Direction);
            var pts = new List<XYZ>
            {
                line1.GetEndPoint(0),
                line1.GetEndPoint(1),
                line2.GetEndPoint(0),
                line2.GetEndPoint(1)
            }
            .Select(p => transform.Inverse.OfPoint(p))
            .Select(p => new XYZ(0, 0, p.Z))
            .OrderBy(p => p.Z)
            .ToList();
            // After sorting by local Z, the first and last points are the extremes of all four
            // endpoints.
            var min = pts.First();
            var max = pts.Last();
            return Line.CreateBound(transform.OfPoint(min), transform.OfPoint(max));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line ToZero(this Line line)
        {
            // Dropping Z can make the endpoints coincide, for example for a vertical line, and
            // CreateBound cannot build a line that short.
            return Line.CreateBound(line.GetEndPoint(0).ToZero(), line.GetEndPoint(1).ToZero());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line ToLevel(this Line line, double z)
        {
            return Line.CreateBound(line.GetEndPoint(0).ToLevel(z), line.GetEndPoint(1).ToLevel(z));
        }
    }
}
