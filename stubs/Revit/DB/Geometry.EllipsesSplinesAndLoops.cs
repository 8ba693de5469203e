// A stand-in for Revit's API, written for this project's callers: 001_CalreRen's GeoHelper (ellipses, splines, outlines, room boundary options, loop grouping).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>An ellipse (or elliptical arc) in the plane of its two axes; parameter 0..1 runs from the start to the end angle.</summary>
    public partial class Ellipse : Curve
    {
        public XYZ Center { get; private set; }
        public XYZ XDirection { get; private set; }
        public XYZ YDirection { get; private set; }
        public double RadiusX { get; private set; }
        public double RadiusY { get; private set; }
        private double start;
        private double end;

        public static Curve CreateCurve(XYZ center, double xRadius, double yRadius, XYZ xAxis, XYZ yAxis, double startParameter, double endParameter)
        {
            return new Ellipse { Center = center, RadiusX = xRadius, RadiusY = yRadius, XDirection = xAxis.Normalize(), YDirection = yAxis.Normalize(), start = startParameter, end = endParameter };
        }

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            double a = normalized ? start + (end - start) * parameter : parameter;
            return Center + XDirection * (RadiusX * Math.Cos(a)) + YDirection * (RadiusY * Math.Sin(a));
        }

        public override XYZ GetEndPoint(int index) => Evaluate(index == 0 ? 0 : 1, true);

        public override double Length
        {
            get
            {
                // Length is the sum of 200 chords between evenly spaced points, so it is an
                // approximation that falls slightly short of the true arc length that Revit gives.
                var pts = Enumerable.Range(0, 201).Select(i => Evaluate(i / 200.0, true)).ToList();
                return pts.Zip(pts.Skip(1), (p, q) => p.DistanceTo(q)).Sum();
            }
        }

        public override Curve CreateTransformed(Transform transform)
        {
            // The radii are copied unchanged and the mapped axes are renormalized, so a scaling
            // transform leaves the ellipse at its old size, whereas Revit scales the curve with
            // the transform.
            return CreateCurve(transform.OfPoint(Center), RadiusX, RadiusY, transform.OfVector(XDirection), transform.OfVector(YDirection), start, end);
        }
    }

    /// <summary>A spline: the stand-in follows its control points as straight spans.</summary>
    public partial class NurbSpline : Curve
    {
        private readonly List<XYZ> points;
        private NurbSpline(IEnumerable<XYZ> controlPoints) { points = controlPoints.ToList(); }

        /// <summary>
        /// The weights are ignored and the curve is the straight polyline through the control
        /// points, not the smooth NURBS curve that Revit builds.
        /// </summary>
        public static Curve CreateCurve(IList<XYZ> controlPoints, IList<double> weights) => new NurbSpline(controlPoints);

        public IList<XYZ> CtrlPoints => points.ToList();

        public override XYZ GetEndPoint(int index) => index == 0 ? points[0] : points[points.Count - 1];

        public override double Length => points.Zip(points.Skip(1), (p, q) => p.DistanceTo(q)).Sum();

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            double target = (normalized ? parameter : parameter / Math.Max(Length, 1e-12)) * Length;
            for (int i = 0; i < points.Count - 1; i++)
            {
                double d = points[i].DistanceTo(points[i + 1]);
                if (target <= d || i == points.Count - 2)
                {
                    return points[i] + (points[i + 1] - points[i]) * (d == 0 ? 0 : Math.Min(1, target / d));
                }
                target -= d;
            }
            return points[0];
        }

        public override Curve CreateTransformed(Transform transform) => new NurbSpline(points.Select(transform.OfPoint));
    }

    public partial class Edge
    {
        /// <summary>The stand-in's edges do not keep their faces: none is given.</summary>
        public Face GetFace(int index) => null;
    }

    public partial class BoundingBoxXYZ
    {
        public Outline ToOutline() => new Outline(Min, Max);
    }

    public enum SpatialElementBoundaryLocation { Finish, Center, CoreBoundary, CoreCenter }

    public partial class SpatialElementBoundaryOptions
    {
        public SpatialElementBoundaryLocation SpatialElementBoundaryLocation { get; set; } = SpatialElementBoundaryLocation.Finish;
        public bool StoreFreeBoundaryFaces { get; set; }
    }

    public partial class CurveLoop
    {
        /// <summary>Groups loops as outer loop plus the loops inside it. No kernel: a loop's box inside another's box counts as inside.</summary>
        public static IList<IList<CurveLoop>> ExtractClosedPlanarLoops(IList<CurveLoop> loops)
        {
            Tuple<XYZ, XYZ> Box(CurveLoop l)
            {
                var pts = l.SelectMany(c => c.Tessellate()).ToList();
                return Tuple.Create(new XYZ(pts.Min(p => p.X), pts.Min(p => p.Y), 0), new XYZ(pts.Max(p => p.X), pts.Max(p => p.Y), 0));
            }
            bool Inside(Tuple<XYZ, XYZ> a, Tuple<XYZ, XYZ> b) => !ReferenceEquals(a, b) && a.Item1.X >= b.Item1.X && a.Item1.Y >= b.Item1.Y && a.Item2.X <= b.Item2.X && a.Item2.Y <= b.Item2.Y;
            var boxes = loops.Select(Box).ToList();
            var result = new List<IList<CurveLoop>>();
            for (int i = 0; i < loops.Count; i++)
            {
                if (boxes.Any(b => Inside(boxes[i], b)))
                {
                    continue;
                }
                var group = new List<CurveLoop> { loops[i] };
                group.AddRange(loops.Where((l, j) => Inside(boxes[j], boxes[i])));
                result.Add(group);
            }
            return result;
        }
    }
}
