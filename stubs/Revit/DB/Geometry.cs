// A stand-in for Revit's API, written for this project's callers: geometry value types with plain math.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class XYZ
    {
        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);

        public double this[int index] => index == 0 ? X : index == 1 ? Y : Z;

        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XYZ operator -(XYZ a) => new XYZ(-a.X, -a.Y, -a.Z);
        public static XYZ operator *(XYZ a, double d) => new XYZ(a.X * d, a.Y * d, a.Z * d);
        public static XYZ operator *(double d, XYZ a) => a * d;
        public static XYZ operator /(XYZ a, double d) => new XYZ(a.X / d, a.Y / d, a.Z / d);

        public XYZ Add(XYZ p) => this + p;
        public XYZ Subtract(XYZ p) => this - p;
        public XYZ Multiply(double d) => this * d;
        public XYZ Divide(double d) => this / d;
        public XYZ Negate() => -this;
        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public double DistanceTo(XYZ p) => (this - p).GetLength();
        public double DotProduct(XYZ p) => X * p.X + Y * p.Y + Z * p.Z;
        public XYZ CrossProduct(XYZ p) => new XYZ(Y * p.Z - Z * p.Y, Z * p.X - X * p.Z, X * p.Y - Y * p.X);
        public XYZ Normalize() { var l = GetLength(); return l == 0 ? new XYZ(0, 0, 0) : this / l; }
        public bool IsZeroLength() => GetLength() < 1e-9;
        public bool IsAlmostEqualTo(XYZ p) => DistanceTo(p) < 1e-9;
        public bool IsAlmostEqualTo(XYZ p, double tolerance) => DistanceTo(p) < tolerance;

        public double AngleTo(XYZ p)
        {
            var d = GetLength() * p.GetLength();
            return d == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(p) / d)));
        }

        public override string ToString() => $"({X:0.########}, {Y:0.########}, {Z:0.########})";
    }

    public abstract partial class GeometryObject
    {
    }

    public abstract partial class Curve : GeometryObject
    {
        public abstract XYZ GetEndPoint(int index);
        public abstract double Length { get; }
        public bool IsBound { get; protected set; } = true;
        public abstract XYZ Evaluate(double parameter, bool normalized);
        public abstract Curve CreateTransformed(Transform transform);
        public Reference Reference { get; internal set; }
    }

    public partial class Line : Curve
    {
        private readonly XYZ start;
        private readonly XYZ end;

        private Line(XYZ start, XYZ end) { this.start = start; this.end = end; }

        public static Line CreateBound(XYZ start, XYZ end)
        {
            // The check only rejects points closer than 1e-9, so it accepts lines far shorter than
            // Revit does; Revit rejects any line shorter than the application's short-curve
            // tolerance.
            if (start.DistanceTo(end) < 1e-9)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("Curve length is too small.");
            }
            return new Line(start, end);
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction)
        {
            return new Line(origin, origin + direction) { IsBound = false };
        }

        public XYZ Direction => (end - start).Normalize();
        public XYZ Origin => start;
        public override double Length => start.DistanceTo(end);
        public override XYZ GetEndPoint(int index) => index == 0 ? start : end;
        public override XYZ Evaluate(double parameter, bool normalized)
        {
            var t = normalized ? parameter : parameter / Length;
            return start + (end - start) * t;
        }
        public override Curve CreateTransformed(Transform transform)
        {
            return new Line(transform.OfPoint(start), transform.OfPoint(end)) { IsBound = IsBound };
        }
    }

    public partial class Transform
    {
        public XYZ Origin { get; set; } = XYZ.Zero;
        public XYZ BasisX { get; set; } = XYZ.BasisX;
        public XYZ BasisY { get; set; } = XYZ.BasisY;
        public XYZ BasisZ { get; set; } = XYZ.BasisZ;

        public static Transform Identity => new Transform();

        public static Transform CreateTranslation(XYZ vector) => new Transform { Origin = vector };

        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);
        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Rectangle
    {
        public Rectangle(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }

    public partial class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
        public bool Enabled { get; set; } = true;
    }

    /// <summary>The plain box that the stand-in gives an element, from its location and its width and height.</summary>
    internal static partial class Boxes
    {
        public static BoundingBoxXYZ Of(Element e)
        {
            var half = (e is Wall w ? w.Width : 1.0) / 2;
            var height = 10.0;
            var baseZ = (e.Document?.GetElement(e.LevelId) as Level)?.Elevation ?? 0;
            switch (e.Location)
            {
                case LocationCurve lc:
                    {
                        var a = lc.Curve.GetEndPoint(0);
                        var b = lc.Curve.GetEndPoint(1);
                        return new BoundingBoxXYZ
                        {
                            Min = new XYZ(Math.Min(a.X, b.X) - half, Math.Min(a.Y, b.Y) - half, Math.Min(a.Z, baseZ)),
                            Max = new XYZ(Math.Max(a.X, b.X) + half, Math.Max(a.Y, b.Y) + half, Math.Max(a.Z, baseZ) + height)
                        };
                    }
                case LocationPoint lp:
                    return new BoundingBoxXYZ
                    {
                        Min = new XYZ(lp.Point.X - half, lp.Point.Y - half, lp.Point.Z),
                        Max = new XYZ(lp.Point.X + half, lp.Point.Y + half, lp.Point.Z + height)
                    };
            }
            return null;
        }
    }
}
