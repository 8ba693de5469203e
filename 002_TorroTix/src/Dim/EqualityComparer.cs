using System.Collections.Generic;
using Autodesk.Revit.DB;
using Dim;
using UnitExt = Dim.UnitExt;
namespace Dim
{
    class EqualityComparer : IEqualityComparer<Dimension>
    {
        public bool Equals(Dimension x, Dimension y)
        {
            var lineX = (x.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;
            var lineY = (y.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;
            // A dimension whose location is not a line never equals another.
            if (lineX == null || lineY == null) return false;
            return lineX.IsAlmostCollinear(lineY, UnitExt.ToFeet(100d));
        }

        public int GetHashCode(Dimension obj)
        {
            // Collinearity within a tolerance does not depend on the references,
            // so a constant hash keeps equal dimensions in the same bucket.
            return 0;
        }
    }
}
