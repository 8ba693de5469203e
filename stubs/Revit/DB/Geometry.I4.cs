// A stand-in for Revit's API, written for this project's callers: arcs, projection onto curves and rotations for 001_CalreRen's helpers.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class IntersectionResult
    {
        public XYZ XYZPoint { get; internal set; }
        public double Parameter { get; internal set; }
        public double Distance { get; internal set; }
    }

    public abstract partial class Curve
    {
        /// <summary>The nearest point of the curve to a point.</summary>
        public IntersectionResult Project(XYZ point) => ProjectI4(point);
        public double Distance(XYZ point) => ProjectI4(point).Distance;

        /// <summary>By default: the nearest of evenly spaced samples, which is plain but enough for curves without an exact form.</summary>
        internal virtual IntersectionResult ProjectI4(XYZ point)
        {
            IntersectionResult best = null;
            for (int i = 0; i <= 200; i++)
            {
                var p = Evaluate(i / 200.0, true);
                var d = p.DistanceTo(point);
                if (best == null || d < best.Distance)
                {
                    best = new IntersectionResult { XYZPoint = p, Parameter = i / 200.0, Distance = d };
                }
            }
            return best;
        }
    }

    public partial class Line
    {
        internal override IntersectionResult ProjectI4(XYZ point)
        {
            var dir = end - start;
            var len = dir.GetLength();
            var t = (point - start).DotProduct(dir) / (len * len);
            if (IsBound)
            {
                t = Math.Max(0, Math.Min(1, t));
            }
            var p = start + dir * t;
            return new IntersectionResult { XYZPoint = p, Parameter = t * len, Distance = p.DistanceTo(point) };
        }
    }

    /// <summary>A circular arc: centre, radius, the plane's X and Y axes, and its start and end angles (radians).</summary>
    public partial class Arc : Curve
    {
        private Arc(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
            XDirection = xAxis.Normalize();
            YDirection = yAxis.Normalize();
        }

        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);
        internal double StartAngle { get; }
        internal double EndAngle { get; }

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            return new Arc(center, radius, startAngle, endAngle, xAxis, yAxis);
        }

        /// <summary>The arc through three points: its two ends and one point on it.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            var a = end0; var b = pointOnArc; var c = end1;
            var ab = b - a; var ac = c - a;
            var n = ab.CrossProduct(ac);
            if (n.GetLength() < 1e-12)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The points lie on one line.");
            }
            var center = a + (n.CrossProduct(ab) * ac.DotProduct(ac) + ac.CrossProduct(n) * ab.DotProduct(ab)) / (2 * n.DotProduct(n));
            var x = (a - center).Normalize();
            var y = n.Normalize().CrossProduct(x);
            double Angle(XYZ p) { var v = p - center; var t = Math.Atan2(v.DotProduct(y), v.DotProduct(x)); return t < 0 ? t + 2 * Math.PI : t; }
            var tb = Angle(b); var tc = Angle(c);
            if (tb > tc)
            {
                // The point on the arc lies the other way round: turn the plane over.
                y = -y;
                tc = 2 * Math.PI - tc;
            }
            return new Arc(center, (a - center).GetLength(), 0, tc, x, y);
        }

        public override double Length => Radius * Math.Abs(EndAngle - StartAngle);
        public override XYZ GetEndPoint(int index) => PointAt(index == 0 ? StartAngle : EndAngle);
        public override XYZ Evaluate(double parameter, bool normalized)
        {
            var t = normalized ? StartAngle + (EndAngle - StartAngle) * parameter : parameter;
            return PointAt(t);
        }

        public override Curve CreateTransformed(Transform transform)
        {
            return new Arc(transform.OfPoint(Center), Radius, StartAngle, EndAngle, transform.OfVector(XDirection), transform.OfVector(YDirection)) { IsBound = IsBound };
        }

        private XYZ PointAt(double angle) => Center + XDirection * (Radius * Math.Cos(angle)) + YDirection * (Radius * Math.Sin(angle));
    }

    public partial class Transform
    {
        /// <summary>A rotation about an axis through the origin (right hand rule, radians).</summary>
        public static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            var k = axis.Normalize();
            XYZ Rotate(XYZ v) => v * Math.Cos(angle) + k.CrossProduct(v) * Math.Sin(angle) + k * (k.DotProduct(v) * (1 - Math.Cos(angle)));
            var t = new Transform { BasisX = Rotate(XYZ.BasisX), BasisY = Rotate(XYZ.BasisY), BasisZ = Rotate(XYZ.BasisZ) };
            t.Origin = origin - t.OfVector(origin);
            return t;
        }
    }
}
