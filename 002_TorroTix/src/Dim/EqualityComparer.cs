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
            int hash = 0;
            for (var i = 0; i < obj.References.Size; i++)
            {
                // Summing the hashes makes the result independent of reference order.
                hash += obj.References.get_Item(i).GlobalPoint.ToPoint3d().GetHashCode();
            }
            return hash;
        }
    }
}
