/*
 * Decides whether a second wall lies near the first. Each endpoint of the second wall's location
 * line is projected onto the infinite line through the first wall's location. The two walls count
 * as close as soon as one endpoint passes the direction and distance check.
 */
namespace ZenneTix
{
    #region Namespaces
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.DB;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    #endregion

    internal static class WallMethod
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isCloseTo(this Wall wall1, Wall wall2)
        {
            // Both walls need straight location lines; for any other location these casts give
            // null.
            var line1 = (wall1.Location as LocationCurve).Curve as Line;
            var line2 = (wall2.Location as LocationCurve).Curve as Line;
            var pts = new List<XYZ>() { line2.GetEndPoint(0), line2.GetEndPoint(1) };
            foreach (var pt in pts)
            {
                var pt2 = pt.ProjectionTo(line1);
                // The direction runs from wall1's start to the foot point, and IsSameNormal
                // accepts it pointing either way along the wall.
                var dir = (pt2 - line1.GetEndPoint(0)).Normalize();
                // Returns true as soon as either endpoint of wall2 lies within 200 ft of line1's
                // unbounded extension.
                if (dir.IsSameNormal(line1.Direction.Normalize()) && pt.DistanceTo(pt2) < 200)
                    return true;
            }
            return false;
        }
    }
}
