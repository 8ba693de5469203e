// A stand-in for Revit's API, written for this project's callers: curve and transform members of the spot-dimension and dimension helpers.
using System;

namespace Autodesk.Revit.DB
{
    public partial class XYZ
    {
        public static double Distance(XYZ a, XYZ b) => a.DistanceTo(b);
    }

    public abstract partial class Curve
    {
        public double ApproximateLength => Length;

        public double Distance(XYZ point) => Project(point).Distance;

        public void MakeUnbound() { IsBound = false; }

        /// <summary>The point at the parameter (Origin) and the tangent there (BasisX), by a small difference.</summary>
        public Transform ComputeDerivatives(double parameter, bool normalized)
        {
            var t = normalized ? parameter : parameter / Length;
            var h = 1e-6;
            var a = Evaluate(Math.Max(0, t - h), true);
            var b = Evaluate(Math.Min(1, t + h), true);
            var tangent = (b - a) / ((Math.Min(1, t + h) - Math.Max(0, t - h)) * (normalized ? 1 : Length));
            return new Transform { Origin = Evaluate(t, true), BasisX = tangent };
        }
    }

    public partial class Transform
    {
        /// <summary>The inverse of the affine map.</summary>
        public Transform Inverse
        {
            get
            {
                XYZ a = BasisX, b = BasisY, c = BasisZ;
                var det = a.DotProduct(b.CrossProduct(c));
                if (Math.Abs(det) < 1e-12)
                {
                    throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transform cannot be inverted.");
                }
                // Rows of the inverse matrix are the reciprocal vectors.
                var r0 = b.CrossProduct(c) / det;
                var r1 = c.CrossProduct(a) / det;
                var r2 = a.CrossProduct(b) / det;
                var inv = new Transform
                {
                    BasisX = new XYZ(r0.X, r1.X, r2.X),
                    BasisY = new XYZ(r0.Y, r1.Y, r2.Y),
                    BasisZ = new XYZ(r0.Z, r1.Z, r2.Z)
                };
                inv.Origin = -inv.OfVector(Origin);
                return inv;
            }
        }
    }
}

namespace Autodesk.Revit.DB
{
    public abstract partial class Curve
    {
        /// <summary>The same curve run the other way: the transform that swaps its ends, done by evaluation.</summary>
        public Curve CreateReversed()
        {
            if (this is Line)
            {
                return Line.CreateBound(GetEndPoint(1), GetEndPoint(0));
            }
            if (this is Arc)
            {
                return Arc.Create(GetEndPoint(1), GetEndPoint(0), Evaluate(0.5, true));
            }
            throw new Autodesk.Revit.Exceptions.InvalidOperationException("The stand-in reverses lines and arcs only.");
        }
    }
}
