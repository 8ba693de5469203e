using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AutoSpotDimensionAddin
{
    /// <summary>
    /// Curve and point extensions of the curve helpers.
    /// </summary>
    public static class CurveExtension
    {
        /// <summary>
        /// The points that approximate the curve: its tessellation.
        /// </summary>
        public static IEnumerable<XYZ> ApproximatelyPointsTransform(this Curve curve)
        {
            return curve.Tessellate();
        }

        /// <summary>
        /// Equal within ElementAddInManager.DeviationPrecision; a null point is an error.
        /// </summary>
        public static bool IsAlmostEqualToWithErrorCheck(this XYZ point, XYZ other)
        {
            if (point == null || other == null)
            {
                throw new ArgumentNullException(point == null ? nameof(point) : nameof(other));
            }
            return point.DistanceTo(other) < ElementAddInManager.DeviationPrecision;
        }

        /// <summary>
        /// The dot product of two vectors.
        /// </summary>
        public static double Dot(this XYZ vector, XYZ other)
        {
            return vector.DotProduct(other);
        }

        /// <summary>
        /// The least distance between the two curves, measured from the points of each to the
        /// other.
        /// </summary>
        public static double DistanceTo(this Curve curve, Curve other)
        {
            double distance = double.MaxValue;
            foreach (XYZ p in curve.Tessellate())
            {
                distance = Math.Min(distance, other.Distance(p));
            }
            foreach (XYZ p in other.Tessellate())
            {
                distance = Math.Min(distance, curve.Distance(p));
            }
            return distance;
        }
    }
}
