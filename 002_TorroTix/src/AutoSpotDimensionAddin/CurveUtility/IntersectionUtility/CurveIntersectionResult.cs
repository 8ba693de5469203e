using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AutoSpotDimensionAddin.CurveUtility.IntersectionUtility
{
    /// <summary>
    /// One pair of curves and the points where they meet, listed per curve. Two results are equal
    /// when they hold the same two curves in either order.
    /// </summary>
    public class CurveIntersectionResult
    {
        public CurveIntersectionResult(Curve first, Curve second, List<XYZ> firstResult, List<XYZ> secondResult)
        {
            IntersectionCurveFirst = first;
            IntersectionCurveSecond = second;
            IntersectionCurveFirstResult = firstResult ?? new List<XYZ>();
            IntersectionCurveSecondResult = secondResult ?? new List<XYZ>();
        }

        public Curve IntersectionCurveFirst { get; }

        public Curve IntersectionCurveSecond { get; }

        public List<XYZ> IntersectionCurveFirstResult { get; }

        public List<XYZ> IntersectionCurveSecondResult { get; }

        public override bool Equals(object obj)
        {
            return obj is CurveIntersectionResult other
                   && (ReferenceEquals(IntersectionCurveFirst, other.IntersectionCurveFirst) && ReferenceEquals(IntersectionCurveSecond, other.IntersectionCurveSecond)
                       || ReferenceEquals(IntersectionCurveFirst, other.IntersectionCurveSecond) && ReferenceEquals(IntersectionCurveSecond, other.IntersectionCurveFirst));
        }

        public override int GetHashCode()
        {
            return (IntersectionCurveFirst?.GetHashCode() ?? 0) ^ (IntersectionCurveSecond?.GetHashCode() ?? 0);
        }
    }
}
