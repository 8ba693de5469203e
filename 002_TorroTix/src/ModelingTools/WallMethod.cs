using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ModelingTools
{
    /// <summary>
    /// The extension method of wall element
    /// </summary>
    internal static class WallMethod
    {
        /// <summary>
        /// Whether the distance between the two walls is within the average
        /// thickness of the two walls
        /// </summary>
        /// <param name="wall1">element</param>
        /// <param name="wall2">element</param>
        /// <returns>flag</returns>
        public static bool isCloseTo(this Wall wall1, Wall wall2)
        {
            // Both walls must have straight location lines; a curved one gives null here and the
            // walls count as not close.
            Line line1 = (wall1.Location as LocationCurve).Curve as Line;
            Line line2 = (wall2.Location as LocationCurve).Curve as Line;
            if (line1 == null || line2 == null)
                return false;
            List<XYZ> intersection = new List<XYZ>();

            foreach (XYZ pt in line1.GetEndPoints())
            {
                if (pt.OnLine(line2))
                {
                    intersection.Add(pt);
                }
            }

            foreach (XYZ pt in line2.GetEndPoints())
            {
                if (pt.OnLine(line1))
                {
                    intersection.Add(pt);
                }
            }



            // Walls count only when an endpoint of one lies on the other within 1/32 foot.
            if (intersection.Distinct().Count() > 0)
            {
                double width1 = wall1.Width;
                double width2 = wall2.Width;
                // Distance from wall1's line to wall2's start point, against half the summed
                // widths; widths 0.5 and 0.7 give a limit of 0.6 foot.
                double distance = line1.Distance(line2.GetEndPoint(0));
                return distance < (width2 + width1) / 2;

            }
            else
            {
                return false;
            }
        }
    }
}
