using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace Dim
{
    /// <summary>
    /// Number, box and loop extensions of the dimension helpers.
    /// </summary>
    public static class GeometryExt
    {
        public static bool NearlyEqual(this double value, double other)
        {
            return Math.Abs(value - other) < 1e-6;
        }

        /// <summary>
        /// True when value lies between min and max, ends included.
        /// </summary>
        public static bool InRange(this double value, double min, double max)
        {
            return value >= min && value <= max;
        }

        /// <summary>
        /// The line between two points, laid on the bottom plane of the box (Z = Min.Z).
        /// </summary>
        public static Line ConvertPt2Line(this BoundingBoxXYZ bbox, XYZ start, XYZ end)
        {
            return Line.CreateBound(new XYZ(start.X, start.Y, bbox.Min.Z), new XYZ(end.X, end.Y, bbox.Min.Z));
        }

        /// <summary>
        /// The unit normal of the loop's plane, by its winding (anticlockwise seen from +Z gives
        /// +Z); a loop whose area vector is not longer than tolerance gives the zero vector.
        /// </summary>
        public static XYZ Normal(this CurveLoop loop, double tolerance)
        {
            var points = loop.SelectMany(c => c.Tessellate().Take(c.Tessellate().Count - 1)).ToList();
            XYZ sum = XYZ.Zero;
            for (int i = 0; i < points.Count; i++)
            {
                sum += points[i].CrossProduct(points[(i + 1) % points.Count]);
            }
            return sum.GetLength() <= tolerance ? XYZ.Zero : sum.Normalize();
        }
    }
}
