// A stand-in for Revit's API, written for this project's callers: arcs, projection onto curves and rotations for 001_CalreRen's helpers.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class IntersectionResult
    {
    }

    public abstract partial class Curve
    {

        /// <summary>By default: the nearest of evenly spaced samples, which is plain but enough for curves without an exact form.</summary>
        internal virtual IntersectionResult ProjectPoint(XYZ point)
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
        internal override IntersectionResult ProjectPoint(XYZ point)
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

        internal double StartAngle { get; }
        internal double EndAngle { get; }





    }

    public partial class Transform
    {
        /// <summary>A rotation about an axis through the origin (right hand rule, radians).</summary>
        public static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);

    }
}
