// A stand-in for Revit's API, written for this project's callers: arcs, curve loops, planes, faces, box solids, geometry elements and their plain utilities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.Revit.DB
{
    public enum SetComparisonResult { LeftEmpty = 2, RightEmpty = 4, BothEmpty = 6, Subset = 8, Superset = 16, Overlap = 32, Disjoint = 64, Equal = 128 }

    public partial class XYZ
    {
        /// <summary>The angle from this vector to <paramref name="right"/>, counter-clockwise about <paramref name="normal"/>, in [0, 2π).</summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            var n = normal.Normalize();
            var a = this - n * DotProduct(n);
            var b = right - n * right.DotProduct(n);
            var angle = Math.Atan2(n.DotProduct(a.CrossProduct(b)), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }

    public partial class UV
    {
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; }
        public double V { get; }
    }

    public partial class IntersectionResult
    {
        public XYZ XYZPoint { get; internal set; }
        public UV UVPoint { get; internal set; }
        public double Parameter { get; internal set; }
        public double Distance { get; internal set; }
    }

    public partial class IntersectionResultArray : IEnumerable
    {
        private readonly List<IntersectionResult> items = new List<IntersectionResult>();
        public IntersectionResultArray() { }
        internal IntersectionResultArray(IEnumerable<IntersectionResult> results) { items.AddRange(results); }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IntersectionResult get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public IEnumerator ForwardIterator() => items.GetEnumerator();
    }

    public abstract partial class Curve
    {
        /// <summary>Points along the curve: the two ends for a line.</summary>
        public virtual IList<XYZ> Tessellate() => new List<XYZ> { GetEndPoint(0), GetEndPoint(1) };

        public virtual double GetEndParameter(int index) => index == 0 ? 0 : Length;

        /// <summary>A copy of the curve.</summary>
        public Curve Clone() => CreateTransformed(Transform.Identity);

        /// <summary>Trims or extends the curve to the two parameters (lengths from the start for a line).</summary>
        public virtual void MakeBound(double startParameter, double endParameter)
        {
            throw new Autodesk.Revit.Exceptions.InvalidOperationException("The stand-in cannot rebound this curve.");
        }

        /// <summary>The nearest point on the curve.</summary>
        public virtual IntersectionResult Project(XYZ point)
        {
            // This picks the nearest of the curve's tessellation points, not the exact nearest
            // point as Revit does, and leaves Parameter at 0.
            var best = Tessellate().OrderBy(p => p.DistanceTo(point)).First();
            return new IntersectionResult { XYZPoint = best, Distance = best.DistanceTo(point) };
        }

        public SetComparisonResult Intersect(Curve curve) => Intersect(curve, out _);

        /// <summary>Points where the two curves cross (lines and arcs in one plane): Overlap with the points, else Disjoint.</summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
        {
            var points = CurveMath.Crossings(this, curve);
            // Only line–line and line–arc pairs are computed. Arc–arc pairs, spline pairs and
            // parallel or collinear lines all come back as Disjoint. Revit intersects any pair of
            // curve kinds and reports overlapping or identical curves as Subset, Superset or
            // Equal.
            resultArray = points.Count == 0 ? null : new IntersectionResultArray(points.Select(p => new IntersectionResult { XYZPoint = p, Parameter = Project(p).Parameter }));
            return points.Count == 0 ? SetComparisonResult.Disjoint : SetComparisonResult.Overlap;
        }
    }

    public partial class Line
    {
        public override void MakeBound(double startParameter, double endParameter)
        {
            var origin = GetEndPoint(0);
            var direction = Direction;
            var fields = typeof(Line).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(XYZ)).ToList();
            fields.First(f => f.Name == "start").SetValue(this, origin + direction * startParameter);
            fields.First(f => f.Name == "end").SetValue(this, origin + direction * endParameter);
            IsBound = true;
        }

        public override IntersectionResult Project(XYZ point)
        {
            var a = GetEndPoint(0);
            var t = (point - a).DotProduct(Direction);
            if (IsBound) t = Math.Max(0, Math.Min(Length, t));
            var foot = a + Direction * t;
            return new IntersectionResult { XYZPoint = foot, Parameter = t, Distance = foot.DistanceTo(point) };
        }
    }

    /// <summary>A circular arc: centre, radius, an x and y axis in its plane, and start and end angles (radians) about its normal.</summary>
    public partial class Arc : Curve
    {
        private double startAngle, endAngle;

        private Arc(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            Center = center; Radius = radius; this.startAngle = startAngle; this.endAngle = endAngle;
            XDirection = xAxis.Normalize(); YDirection = yAxis.Normalize();
        }

        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
            => new Arc(center, radius, startAngle, endAngle, xAxis, yAxis);

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle)
            => new Arc(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);

        /// <summary>The arc from end0 to end1 through pointOnArc.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            var a = end0 - pointOnArc;
            var b = end1 - pointOnArc;
            var n = a.CrossProduct(b);
            if (n.GetLength() < 1e-9)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The points are collinear.");
            }
            // Circumcentre of the three points.
            var center = pointOnArc + (b * a.DotProduct(a) - a * b.DotProduct(b)).CrossProduct(n) / (2 * n.DotProduct(n));
            var x = (end0 - center).Normalize();
            var y = n.Normalize().CrossProduct(x);
            // Orient so that the arc runs from end0 through pointOnArc to end1 counter-clockwise.
            var arc = new Arc(center, end0.DistanceTo(center), 0, 0, x, y);
            var e = arc.AngleOf(end1);
            var m = arc.AngleOf(pointOnArc);
            if (m > e)
            {
                arc = new Arc(center, arc.Radius, 0, 0, x, -y);
                e = arc.AngleOf(end1);
            }
            arc.endAngle = e;
            return arc;
        }

        internal double AngleOf(XYZ p) => XDirection.AngleOnPlaneTo(p - Center, Normal);

        public override double Length => Radius * (endAngle - startAngle);
        public override double GetEndParameter(int index) => index == 0 ? startAngle : endAngle;
        public override XYZ GetEndPoint(int index) => PointAt(index == 0 ? startAngle : endAngle);
        private XYZ PointAt(double angle) => Center + XDirection * (Radius * Math.Cos(angle)) + YDirection * (Radius * Math.Sin(angle));

        public override XYZ Evaluate(double parameter, bool normalized)
            => PointAt(normalized ? startAngle + (endAngle - startAngle) * parameter : parameter);

        public override Curve CreateTransformed(Transform transform)
            => new Arc(transform.OfPoint(Center), Radius, startAngle, endAngle, transform.OfVector(XDirection), transform.OfVector(YDirection)) { IsBound = IsBound };

        public override IList<XYZ> Tessellate()
        {
            var n = Math.Max(2, (int)Math.Ceiling((endAngle - startAngle) / (Math.PI / 36)));
            return Enumerable.Range(0, n + 1).Select(i => Evaluate((double)i / n, true)).ToList();
        }

        public override void MakeBound(double startParameter, double endParameter)
        {
            startAngle = startParameter; endAngle = endParameter; IsBound = true;
        }

        public override IntersectionResult Project(XYZ point)
        {
            var angle = AngleOf(point);
            if (angle > endAngle)
            {
                angle = PointAt(startAngle).DistanceTo(point) < PointAt(endAngle).DistanceTo(point) ? startAngle : endAngle;
            }
            var foot = PointAt(angle);
            return new IntersectionResult { XYZPoint = foot, Parameter = angle, Distance = foot.DistanceTo(point) };
        }
    }

    /// <summary>A curve through points, drawn as straight pieces between them.</summary>
    public partial class HermiteSpline : Curve
    {
        private readonly List<XYZ> points;
        private HermiteSpline(IEnumerable<XYZ> points) { this.points = points.ToList(); }
        /// <summary>
        /// The periodic flag is ignored and the curve is a polyline through the points. Revit's
        /// HermiteSpline is a smooth curve through them, so its Length and Evaluate differ from
        /// these chord-based values.
        /// </summary>
        public static HermiteSpline Create(IList<XYZ> controlPoints, bool periodic) => new HermiteSpline(controlPoints);
        public override XYZ GetEndPoint(int index) => index == 0 ? points[0] : points[points.Count - 1];
        public override double Length => Enumerable.Range(1, points.Count - 1).Sum(i => points[i - 1].DistanceTo(points[i]));
        public override IList<XYZ> Tessellate() => points.ToList();
        public override XYZ Evaluate(double parameter, bool normalized)
        {
            var target = (normalized ? parameter : parameter / Length) * Length;
            for (var i = 1; i < points.Count; i++)
            {
                var piece = points[i - 1].DistanceTo(points[i]);
                if (target <= piece) return points[i - 1] + (points[i] - points[i - 1]) * (piece == 0 ? 0 : target / piece);
                target -= piece;
            }
            return points[points.Count - 1];
        }
        public override Curve CreateTransformed(Transform transform) => new HermiteSpline(points.Select(transform.OfPoint));
    }

    internal static partial class CurveMath
    {
        /// <summary>Crossing points of two lines or a line and an arc lying in one plane.</summary>
        public static List<XYZ> Crossings(Curve a, Curve b)
        {
            if (a is Line la && b is Line lb) return LineLine(la, lb);
            if (a is Line l1 && b is Arc a1) return LineArc(l1, a1);
            if (a is Arc a2 && b is Line l2) return LineArc(l2, a2);
            return new List<XYZ>();
        }

        private static List<XYZ> LineLine(Line a, Line b)
        {
            var result = new List<XYZ>();
            var p = a.GetEndPoint(0); var r = a.GetEndPoint(1) - p;
            var q = b.GetEndPoint(0); var s = b.GetEndPoint(1) - q;
            var rxs = r.CrossProduct(s);
            var denominator = rxs.DotProduct(rxs);
            if (denominator < 1e-18) return result;
            var qp = q - p;
            if (Math.Abs(qp.DotProduct(rxs)) > 1e-6 * Math.Sqrt(denominator)) return result;
            var t = qp.CrossProduct(s).DotProduct(rxs) / denominator;
            var u = qp.CrossProduct(r).DotProduct(rxs) / denominator;
            const double eps = 1e-9;
            if ((a.IsBound && (t < -eps || t > 1 + eps)) || (b.IsBound && (u < -eps || u > 1 + eps))) return result;
            result.Add(p + r * t);
            return result;
        }

        private static List<XYZ> LineArc(Line line, Arc arc)
        {
            var result = new List<XYZ>();
            var p = line.GetEndPoint(0); var d = line.GetEndPoint(1) - p;
            var f = p - arc.Center;
            var A = d.DotProduct(d); var B = 2 * f.DotProduct(d); var C = f.DotProduct(f) - arc.Radius * arc.Radius;
            var disc = B * B - 4 * A * C;
            if (disc < 0) return result;
            foreach (var t in new[] { (-B - Math.Sqrt(disc)) / (2 * A), (-B + Math.Sqrt(disc)) / (2 * A) }.Distinct())
            {
                if (line.IsBound && (t < -1e-9 || t > 1 + 1e-9)) continue;
                var x = p + d * t;
                if (Math.Abs((x - arc.Center).DotProduct(arc.Normal)) > 1e-6) continue;
                if (arc.IsBound && arc.AngleOf(x) > arc.GetEndParameter(1) + 1e-9) continue;
                result.Add(x);
            }
            return result;
        }
    }

    public partial class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves = new List<Curve>();
        public CurveLoop() { }
        /// <summary>
        /// Neither Create nor Append checks that each curve starts where the previous one ends.
        /// Revit's CurveLoop throws an ArgumentException for curves that are not contiguous.
        /// </summary>
        public static CurveLoop Create(IList<Curve> curves) { var loop = new CurveLoop(); loop.curves.AddRange(curves); return loop; }
        public void Append(Curve curve) { curves.Add(curve); }
        public int NumberOfCurves() => curves.Count;
        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => curves.GetEnumerator();
    }

    public partial class Plane
    {
        private Plane(XYZ normal, XYZ origin)
        {
            Normal = normal.Normalize(); Origin = origin;
            var helper = Math.Abs(Normal.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX;
            XVec = helper.CrossProduct(Normal).Normalize();
            YVec = Normal.CrossProduct(XVec);
        }
        public XYZ Normal { get; }
        public XYZ Origin { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }
        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin) => new Plane(normal, origin);
    }

    public partial class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint) { MinimumPoint = minimumPoint; MaximumPoint = maximumPoint; }
        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }
        public bool Intersects(Outline other, double tolerance)
            => MinimumPoint.X <= other.MaximumPoint.X + tolerance && other.MinimumPoint.X <= MaximumPoint.X + tolerance
            && MinimumPoint.Y <= other.MaximumPoint.Y + tolerance && other.MinimumPoint.Y <= MaximumPoint.Y + tolerance
            && MinimumPoint.Z <= other.MaximumPoint.Z + tolerance && other.MinimumPoint.Z <= MaximumPoint.Z + tolerance;
    }

    public partial class Options
    {
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public View View { get; set; }
    }

    public partial class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> objects;
        internal GeometryElement(IEnumerable<GeometryObject> objects) { this.objects = objects.ToList(); }
        public IEnumerator<GeometryObject> GetEnumerator() => objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => objects.GetEnumerator();
    }

    public partial class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement symbolGeometry;
        internal GeometryInstance(GeometryElement symbolGeometry, Transform transform) { this.symbolGeometry = symbolGeometry; Transform = transform; }
        public Transform Transform { get; }
        public GeometryElement GetSymbolGeometry() => symbolGeometry;
    }

    public partial class Edge : GeometryObject
    {
        private readonly Curve curve;
        internal Edge(Curve curve) { this.curve = curve; }
        public Curve AsCurve() => curve;
    }

    public partial class EdgeArray : IEnumerable
    {
        private readonly List<Edge> items = new List<Edge>();
        public EdgeArray() { }
        public int Size => items.Count;
        public void Append(Edge edge) { items.Add(edge); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class FaceArray : IEnumerable
    {
        private readonly List<Face> items = new List<Face>();
        internal FaceArray(IEnumerable<Face> faces) { items.AddRange(faces); }
        public int Size => items.Count;
        public Face get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public abstract partial class Face : GeometryObject
    {
        public abstract double Area { get; }
        public abstract IList<CurveLoop> GetEdgesAsCurveLoops();
        public abstract IntersectionResult Project(XYZ point);
    }

    /// <summary>A flat face bounded by one polygon.</summary>
    public partial class PlanarFace : Face
    {
        private readonly List<XYZ> polygon;

        internal PlanarFace(IList<XYZ> polygon, XYZ normal)
        {
            this.polygon = polygon.ToList();
            FaceNormal = normal.Normalize();
            Origin = polygon[0];
            XVector = (polygon[1] - polygon[0]).Normalize();
            YVector = FaceNormal.CrossProduct(XVector);
        }

        public XYZ FaceNormal { get; }
        public XYZ Origin { get; }
        public XYZ XVector { get; }
        public XYZ YVector { get; }

        public override double Area
        {
            get
            {
                var sum = XYZ.Zero;
                for (var i = 0; i < polygon.Count; i++) sum += polygon[i].CrossProduct(polygon[(i + 1) % polygon.Count]);
                return Math.Abs(sum.DotProduct(FaceNormal)) / 2;
            }
        }

        public double SurfaceArea => Area;

        public override IList<CurveLoop> GetEdgesAsCurveLoops()
        {
            return new List<CurveLoop> { CurveLoop.Create(Enumerable.Range(0, polygon.Count).Select(i => (Curve)Line.CreateBound(polygon[i], polygon[(i + 1) % polygon.Count])).ToList()) };
        }

        /// <summary>The foot of the point on the face's plane; null when that foot lies outside the polygon.</summary>
        public override IntersectionResult Project(XYZ point)
        {
            var foot = point - FaceNormal * (point - Origin).DotProduct(FaceNormal);
            var uv = new UV((foot - Origin).DotProduct(XVector), (foot - Origin).DotProduct(YVector));
            var inside = false;
            var pts = polygon.Select(p => new UV((p - Origin).DotProduct(XVector), (p - Origin).DotProduct(YVector))).ToList();
            for (int i = 0, j = pts.Count - 1; i < pts.Count; j = i++)
            {
                if (((pts[i].V > uv.V) != (pts[j].V > uv.V)) && uv.U < (pts[j].U - pts[i].U) * (uv.V - pts[i].V) / (pts[j].V - pts[i].V) + pts[i].U)
                {
                    inside = !inside;
                }
            }
            var onEdge = GetEdgesAsCurveLoops()[0].Any(c => c.Project(foot).Distance < 1e-9);
            return inside || onEdge ? new IntersectionResult { XYZPoint = foot, UVPoint = uv, Distance = foot.DistanceTo(point) } : null;
        }
    }

    /// <summary>A solid: in the stand-in always an axis-aligned box, with six planar faces and twelve edges.</summary>
    public partial class Solid : GeometryObject
    {
        internal Solid(XYZ min, XYZ max) { Min = min; Max = max; }

        /// <summary>The element whose geometry this is; its faces then carry references to it.</summary>
        internal Element Owner { get; set; }
        internal XYZ Min { get; }
        internal XYZ Max { get; }
        internal bool IsEmptyBox => Max.X - Min.X <= 0 || Max.Y - Min.Y <= 0 || Max.Z - Min.Z <= 0;

        public double Volume => IsEmptyBox ? 0 : (Max.X - Min.X) * (Max.Y - Min.Y) * (Max.Z - Min.Z);
        public double SurfaceArea => IsEmptyBox ? 0 : Faces.Cast<Face>().Sum(f => f.Area);

        public FaceArray Faces
        {
            get
            {
                if (IsEmptyBox) return new FaceArray(new Face[0]);
                XYZ P(double x, double y, double z) => new XYZ(x, y, z);
                double x0 = Min.X, y0 = Min.Y, z0 = Min.Z, x1 = Max.X, y1 = Max.Y, z1 = Max.Z;
                var faces = new FaceArray(new Face[]
                {
                    new PlanarFace(new[] { P(x0, y0, z1), P(x1, y0, z1), P(x1, y1, z1), P(x0, y1, z1) }, XYZ.BasisZ),
                    new PlanarFace(new[] { P(x0, y0, z0), P(x0, y1, z0), P(x1, y1, z0), P(x1, y0, z0) }, -XYZ.BasisZ),
                    new PlanarFace(new[] { P(x0, y0, z0), P(x1, y0, z0), P(x1, y0, z1), P(x0, y0, z1) }, -XYZ.BasisY),
                    new PlanarFace(new[] { P(x1, y1, z0), P(x0, y1, z0), P(x0, y1, z1), P(x1, y1, z1) }, XYZ.BasisY),
                    new PlanarFace(new[] { P(x0, y1, z0), P(x0, y0, z0), P(x0, y0, z1), P(x0, y1, z1) }, -XYZ.BasisX),
                    new PlanarFace(new[] { P(x1, y0, z0), P(x1, y1, z0), P(x1, y1, z1), P(x1, y0, z1) }, XYZ.BasisX),
                });
                // References are set whenever the solid has an owner. Revit sets face references
                // only when the Options passed to get_Geometry have ComputeReferences turned on.
                if (Owner != null)
                {
                    foreach (Face f in faces) f.Reference = new Reference(Owner) { ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_SURFACE };
                }
                return faces;
            }
        }

        public EdgeArray Edges
        {
            get
            {
                var edges = new EdgeArray();
                foreach (PlanarFace f in Faces)
                    foreach (var c in f.GetEdgesAsCurveLoops()[0])
                        if (!edges.Cast<Edge>().Any(e => e.AsCurve().GetEndPoint(0).IsAlmostEqualTo(c.GetEndPoint(1)) && e.AsCurve().GetEndPoint(1).IsAlmostEqualTo(c.GetEndPoint(0))))
                            edges.Append(new Edge(c));
                return edges;
            }
        }

        internal static Solid Box(IEnumerable<XYZ> points)
        {
            var list = points.ToList();
            return new Solid(new XYZ(list.Min(p => p.X), list.Min(p => p.Y), list.Min(p => p.Z)), new XYZ(list.Max(p => p.X), list.Max(p => p.Y), list.Max(p => p.Z)));
        }
    }

    public static partial class GeometryCreationUtilities
    {
        /// <summary>The box holding the profile and its copy moved along the direction.</summary>
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
        {
            var points = profileLoops.SelectMany(l => l).SelectMany(c => c.Tessellate()).ToList();
            var move = extrusionDir.Normalize() * extrusionDist;
            return Solid.Box(points.Concat(points.Select(p => p + move)));
        }
    }

    public enum BooleanOperationsType { Union, Difference, Intersect }

    /// <summary>Box arithmetic only: no geometry kernel.</summary>
    public static partial class BooleanOperationsUtils
    {
        public static Solid ExecuteBooleanOperation(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
        {
            switch (booleanType)
            {
                case BooleanOperationsType.Intersect:
                    var min = new XYZ(Math.Max(solid0.Min.X, solid1.Min.X), Math.Max(solid0.Min.Y, solid1.Min.Y), Math.Max(solid0.Min.Z, solid1.Min.Z));
                    var max = new XYZ(Math.Min(solid0.Max.X, solid1.Max.X), Math.Min(solid0.Max.Y, solid1.Max.Y), Math.Min(solid0.Max.Z, solid1.Max.Z));
                    // Disjoint boxes share nothing: an empty box.
                    return new Solid(min, new XYZ(Math.Max(min.X, max.X), Math.Max(min.Y, max.Y), Math.Max(min.Z, max.Z)));
                case BooleanOperationsType.Union:
                    // Union is the box around both inputs, so two boxes apart give one box that
                    // also fills the gap between them. Revit returns the exact union.
                    return Solid.Box(new[] { solid0.Min, solid0.Max, solid1.Min, solid1.Max });
                default:
                    // Difference hands back solid0 itself, unchanged. Revit returns a new solid
                    // with solid1 subtracted from solid0.
                    return solid0;
            }
        }

        /// <summary>Keeps the part of the box on the normal's side of the plane; a plane not square to the axes leaves the box as it is.</summary>
        public static Solid CutWithHalfSpace(Solid solid, Plane plane)
        {
            var n = plane.Normal;
            double[] min = { solid.Min.X, solid.Min.Y, solid.Min.Z }, max = { solid.Max.X, solid.Max.Y, solid.Max.Z };
            for (var axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(Math.Abs(n[axis]) - 1) > 1e-9) continue;
                if (n[axis] > 0) min[axis] = Math.Max(min[axis], plane.Origin[axis]);
                else max[axis] = Math.Min(max[axis], plane.Origin[axis]);
            }
            return new Solid(new XYZ(min[0], min[1], min[2]), new XYZ(Math.Max(min[0], max[0]), Math.Max(min[1], max[1]), Math.Max(min[2], max[2])));
        }
    }

    public partial class Element
    {
        /// <summary>The element's geometry: the box solid of its bounding box, or null without one.</summary>
        public virtual GeometryElement get_Geometry(Options options)
        {
            // The options are ignored, so View, IncludeNonVisibleObjects and ComputeReferences
            // change nothing here, unlike Revit, where they change the geometry that is returned.
            var box = get_BoundingBox(null);
            return box == null ? null : new GeometryElement(new GeometryObject[] { new Solid(box.Min, box.Max) { Owner = this } });
        }

    }

    public abstract partial class ElementFilter
    {
        internal abstract bool Passes(Element element);
    }

    public partial class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline outline;
        public BoundingBoxIntersectsFilter(Outline outline) { this.outline = outline; }
        internal override bool Passes(Element element)
        {
            var box = element.get_BoundingBox(null);
            return box != null && outline.Intersects(new Outline(box.Min, box.Max), 0);
        }
    }

    public partial class FilteredElementCollector
    {
        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            items = items.Where(filter.Passes);
            return this;
        }
    }

    public static partial class JoinGeometryUtils
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Document, HashSet<Tuple<int, int>>> joins
            = new System.Runtime.CompilerServices.ConditionalWeakTable<Document, HashSet<Tuple<int, int>>>();

        private static Tuple<int, int> Key(Element a, Element b)
            => Tuple.Create(Math.Min(a.Id.IntegerValue, b.Id.IntegerValue), Math.Max(a.Id.IntegerValue, b.Id.IntegerValue));

        public static bool AreElementsJoined(Document document, Element firstElement, Element secondElement)
            => joins.GetOrCreateValue(document).Contains(Key(firstElement, secondElement));

        /// <summary>
        /// Only the pair is recorded and neither element's geometry is cut, whereas Revit's join
        /// changes the geometry of the joined elements.
        /// </summary>
        public static void JoinGeometry(Document document, Element firstElement, Element secondElement)
        {
            document.EnsureTransaction();
            if (!joins.GetOrCreateValue(document).Add(Key(firstElement, secondElement)))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The elements are already joined.");
            }
            document.MarkModified(firstElement.Id);
            document.MarkModified(secondElement.Id);
        }

        public static ICollection<ElementId> GetJoinedElements(Document document, Element element)
            => joins.GetOrCreateValue(document).Where(k => k.Item1 == element.Id.IntegerValue || k.Item2 == element.Id.IntegerValue)
                .Select(k => new ElementId(k.Item1 == element.Id.IntegerValue ? k.Item2 : k.Item1)).ToList();
    }

    public static partial class ElementTransformUtils
    {
        /// <summary>Copies the element (class, name, category, level, type, parameters and location) moved by the vector.</summary>
        public static ICollection<ElementId> CopyElement(Document document, ElementId elementToCopy, XYZ translation)
        {
            var source = document.GetElement(elementToCopy);
            var copy = (Element)Activator.CreateInstance(source.GetType(), true);
            copy.SetNameSilently(source.Name);
            copy.Category = source.Category;
            copy.LevelId = source.LevelId;
            copy.TypeIdValue = source.TypeIdValue;
            document.AddNew(copy);
            source.CopyParametersTo(copy);
            var move = Transform.CreateTranslation(translation);
            if (source.Location is LocationCurve lc) copy.Location = new LocationCurve(copy, lc.Curve.CreateTransformed(move));
            if (source.Location is LocationPoint lp) copy.Location = new LocationPoint(copy, move.OfPoint(lp.Point));
            return new List<ElementId> { copy.Id };
        }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        /// <summary>Revit's shortest curve length: 1/256 ft.</summary>
        public double ShortCurveTolerance => 1.0 / 256;
    }
}
