/*
 * Decides whether two dimensions lie on nearly the same line, so that a grouping call such as
 * MergeCollinearDims can gather collinear dimensions together.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Dim;

namespace Dim
{
    public class CollinearEqualityComparer : IEqualityComparer<Dimension>
    {
        public CollinearEqualityComparer(double tolorence = 50d)
        {
            Tolorence = tolorence;
        }

        public double Tolorence { get; }

        public bool Equals(Dimension x, Dimension y)
        {
            var lineX = (x.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;
            var lineY = (y.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;
            // A dimension whose location curve is not a Line never matches another dimension.
            if (lineX == null || lineY == null) return false;
            return lineX.IsAlmostCollinear(lineY, UnitExt.ToFeet(Tolorence));
        }

        /// <summary>
        /// The constant hash puts every dimension in one bucket, so grouping depends only on
        /// Equals.
        /// </summary>
        public int GetHashCode(Dimension obj) => 1;
    }
}
