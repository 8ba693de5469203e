/*
 * Rebuilds a curve loop without curves of 0.003 internal units or shorter. Longer curves are
 * appended unchanged. Each short curve is replaced by a straight line between two candidate
 * points. That line is snapped to the new loop's first start or last end when it comes within 2
 * mm, and dropped when its two points are within 2 mm of each other. The input loop itself is
 * returned when nothing is short, when the new loop ends up open and empty, or in the arc case
 * noted below.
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

    /// <summary> 闭合曲线相关方法 </summary>
    internal static class CurveLoopMethods
    {
        /// <summary> 消除环中的短线段 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CurveLoop RemoveShortCurves(this CurveLoop loop)
        {
            var curves = loop.ToList();
            // Only the count of this list is used, to decide whether any curve falls under the
            // length threshold.
            var longCurves = curves.FindAll(c => c.ApproximateLength > 0.003);
            var newLoop = new CurveLoop();
            // When no curve is short, the original loop object is returned rather than a rebuilt
            // one.
            if (longCurves.Count == curves.Count) return loop;
            foreach (var curve in loop)
            {
                if (curve.ApproximateLength > 0.003) newLoop.Append(curve);
                else
                {
                    var start = curve.GetEndPoint(0);
                    var end = curve.GetEndPoint(1);
                    var pts = new List<XYZ>();
                    // For an arc that is not bound: if its centre lies on the chord between its
                    // endpoints, the whole input loop is returned at once.
                    if (curve is Arc did && !curve.IsBound)
                    {
                        if (did.Origin.IsAlmostEqualTo(Line.CreateBound(start, end).Project(did.Origin).XYZPoint)) return loop;
                        else
                        {
                            var line = Line.CreateBound(start, end);
                            var pt = line.Project(did.Origin).XYZPoint;
                            // The offset length is the radius plus twice the centre's excess
                            // distance beyond the radius; for example, radius 1 and a centre 1.5
                            // from the chord give 1 + 0.5 × 2 = 2.
                            var length = did.Radius + (did.Origin.DistanceTo(pt) - did.Radius) * 2;
                            var dir = (did.Origin - line.Origin).Normalize();
                            pts.Add(start - length * dir);
                            pts.Add(start + length * dir);
                            pts.Add(end - length * dir);
                            pts.Add(end + length * dir);
                        }
                    }
                    else if (curve is Line li && !curve.IsBound)
                    {
                        // For a line that is not bound, the candidates sit 1000 units either side
                        // of each endpoint, along the direction crossed with world X.
                        var dir = (li.Direction.CrossProduct(XYZ.BasisX)).Normalize();
                        pts.Add(start - 1000 * dir);
                        pts.Add(start + 1000 * dir);
                        pts.Add(end - 1000 * dir);
                        pts.Add(end + 1000 * dir);
                    }
                    else
                    {
                        // A bound short curve yields just its own two endpoints as candidates.
                        pts.Add(new XYZ(start.X, start.Y, start.Z));
                        pts.Add(new XYZ(end.X, end.Y, end.Z));
                    }
                    // Takes the candidate nearest the start, removes it, then takes the candidate
                    // nearest that one; with only two candidates this gives start and end.
                    var point = start.NearToPt(pts);
                    pts.Remove(point);
                    var point2 = point.NearToPt(pts);
                    // Snapping only happens while the new loop still has curves, so its first and
                    // last curves exist.
                    if (newLoop.IsOpen() && newLoop.Count() > 0)
                    {
                        if (point.IsNearTo(newLoop.First().GetEndPoint(0), 2)) point = newLoop.First().GetEndPoint(0);
                        if (point2.IsNearTo(newLoop.Last().GetEndPoint(1), 2)) point2 = newLoop.Last().GetEndPoint(1);
                    }
                    // Both ends within 2 mm (2/304.8 ft on each axis) means the short curve is
                    // simply dropped.
                    if (!point.IsNearTo(point2, 2)) newLoop.Append(Line.CreateBound(point, point2));
                }
            }
            // If nothing was appended, the input loop is returned instead of an empty one.
            return newLoop.IsOpen() && newLoop.Count() == 0 ? loop : newLoop;
        }
    }
}
