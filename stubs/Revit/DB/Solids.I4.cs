// A stand-in for Revit's API, written for this project's callers: planes, loops, plain box solids with planar faces and edges, and curve intersections for 001_CalreRen/GEO.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class UV
    {
        public UV() { }
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; }
        public double V { get; }
        public static UV Zero => new UV(0, 0);
    }

    public partial class Plane
    {
        public XYZ Origin { get; private set; }
        public XYZ Normal { get; private set; }
        public XYZ XVec { get; private set; }
        public XYZ YVec { get; private set; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            var n = normal.Normalize();
            var x = Math.Abs(n.Z) > 0.9999 ? XYZ.BasisX : XYZ.BasisZ.CrossProduct(n).Normalize();
            return new Plane { Origin = origin, Normal = n, XVec = x, YVec = n.CrossProduct(x) };
        }

        public static Plane CreateByThreePoints(XYZ p0, XYZ p1, XYZ p2)
        {
            var x = (p1 - p0).Normalize();
            var n = (p1 - p0).CrossProduct(p2 - p0).Normalize();
            return new Plane { Origin = p0, Normal = n, XVec = x, YVec = n.CrossProduct(x) };
        }
    }

    public enum SetComparisonResult { Disjoint = 1 << 2, Overlap = 1 << 3, Subset = 1 << 5, Superset = 1 << 6, Equal = 1 << 7 }

    public partial class IntersectionResultArray : IEnumerable
    {
        private readonly List<IntersectionResult> items = new List<IntersectionResult>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IntersectionResult get_Item(int index) => items[index];
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public IntersectionResult this[int index] => items[index];
        internal void Add(IntersectionResult r) => items.Add(r);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public abstract partial class Curve
    {
        public double ApproximateLength => Length;
        public XYZ ComputeDerivatives4(double t) => Evaluate(Math.Min(1, t + 1e-6), true) - Evaluate(Math.Max(0, t - 1e-6), true);

        /// <summary>Points along the curve: the two ends of a line, and 24 spans of any other curve.</summary>
        public IList<XYZ> Tessellate()
        {
            var n = this is Line ? 1 : 24;
            return Enumerable.Range(0, n + 1).Select(i => Evaluate(i / (double)n, true)).ToList();
        }

        public double GetEndParameter(int index) => index == 0 ? 0 : (this is Arc a ? a.EndAngle - a.StartAngle : Length);
        public double ComputeNormalizedParameter(double rawParameter) => rawParameter / GetEndParameter(1);

        public Curve CreateReversed() => ReverseI4();
        internal virtual Curve ReverseI4() => this;

        public SetComparisonResult Intersect(Curve other) => Intersect(other, out _);

        /// <summary>Lines and arcs meet by plain math (in 3D for two lines, in the arc's plane for an arc); other pairs are taken as disjoint.</summary>
        public SetComparisonResult Intersect(Curve other, out IntersectionResultArray results)
        {
            results = new IntersectionResultArray();
            var points = new List<XYZ>();
            if (this is Line l1 && other is Line l2)
            {
                var d1 = l1.GetEndPoint(1) - l1.GetEndPoint(0);
                var d2 = l2.GetEndPoint(1) - l2.GetEndPoint(0);
                var r = l1.GetEndPoint(0) - l2.GetEndPoint(0);
                var n = d1.CrossProduct(d2);
                if (n.GetLength() < 1e-9 * d1.GetLength() * d2.GetLength())
                {
                    // Parallel: overlapping when on one line and sharing a stretch.
                    if (l2.Distance(l1.GetEndPoint(0)) < 1e-9 || l2.Distance(l1.GetEndPoint(1)) < 1e-9 || l1.Distance(l2.GetEndPoint(0)) < 1e-9)
                    {
                        if (l2.ProjectI4(l1.GetEndPoint(0)).Distance < 1e-9 || l2.ProjectI4(l1.GetEndPoint(1)).Distance < 1e-9
                            || l1.ProjectI4(l2.GetEndPoint(0)).Distance < 1e-9)
                        {
                            return SetComparisonResult.Equal;
                        }
                    }
                    return SetComparisonResult.Disjoint;
                }
                var t = -r.CrossProduct(d2).DotProduct(n) / n.DotProduct(n);
                var p = l1.GetEndPoint(0) + d1 * t;
                if ((l1.IsBound && (t < -1e-9 || t > 1 + 1e-9)) || l2.ProjectI4(p).Distance > 1e-6)
                {
                    return SetComparisonResult.Disjoint;
                }
                points.Add(p);
            }
            else if (this is Arc || other is Arc)
            {
                var arc = this as Arc ?? (Arc)other;
                var curve = this is Arc ? other : this;
                if (curve is Line line)
                {
                    var a = line.GetEndPoint(0); var d = line.GetEndPoint(1) - a;
                    var f = a - arc.Center;
                    var qa = d.DotProduct(d); var qb = 2 * f.DotProduct(d); var qc = f.DotProduct(f) - arc.Radius * arc.Radius;
                    var disc = qb * qb - 4 * qa * qc;
                    if (disc >= 0)
                    {
                        foreach (var t in new[] { (-qb - Math.Sqrt(disc)) / (2 * qa), (-qb + Math.Sqrt(disc)) / (2 * qa) }.Distinct())
                        {
                            var p = a + d * t;
                            if ((!line.IsBound || (t >= -1e-9 && t <= 1 + 1e-9)) && arc.ProjectI4(p).Distance < 1e-6)
                            {
                                points.Add(p);
                            }
                        }
                    }
                }
            }
            foreach (var p in points)
            {
                results.Add(new IntersectionResult { XYZPoint = p, Parameter = ProjectI4(p).Parameter });
            }
            return points.Count == 0 ? SetComparisonResult.Disjoint : SetComparisonResult.Overlap;
        }
    }

    public partial class Line
    {
        internal override Curve ReverseI4() => new Line(end, start) { IsBound = IsBound };
    }

    public partial class Arc
    {
        internal override Curve ReverseI4() => new Arc(Center, Radius, -EndAngle, -StartAngle, XDirection, -YDirection);
    }

    public partial class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves = new List<Curve>();

        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (var c in curves) loop.Append(c);
            return loop;
        }

        public static CurveLoop CreateViaCopy(CurveLoop original) => Create(original.curves);

        public void Append(Curve curve) => curves.Add(curve);
        public int NumberOfCurves() => curves.Count;
        public double GetExactLength() => curves.Sum(c => c.Length);
        public bool IsOpen() => curves.Count == 0 || !curves[0].GetEndPoint(0).IsAlmostEqualTo(curves[curves.Count - 1].GetEndPoint(1), 1e-6);

        /// <summary>Counterclockwise seen from the normal's side: the sign of the polygon area of the curve ends.</summary>
        public bool IsCounterclockwise(XYZ normal)
        {
            var area = XYZ.Zero;
            foreach (var c in curves) area += c.GetEndPoint(0).CrossProduct(c.GetEndPoint(1));
            return area.DotProduct(normal) > 0;
        }

        public void Transform(Transform transform)
        {
            for (var i = 0; i < curves.Count; i++) curves[i] = curves[i].CreateTransformed(transform);
        }

        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => curves.GetEnumerator();
    }

    public partial class CurveArray : IEnumerable
    {
        private readonly List<Curve> items = new List<Curve>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(Curve curve) => items.Add(curve);
        public Curve get_Item(int index) => items[index];
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Curve this[int index] => items[index];
        public void Clear() => items.Clear();
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public partial class Options
    {
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;
        public View View { get; set; }
    }

    public partial class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> items;
        internal GeometryElement(IEnumerable<GeometryObject> items) { this.items = items.ToList(); }

        public GeometryElement GetTransformed(Transform transform)
        {
            return new GeometryElement(items.Select(o => o is Solid s ? s.TransformedI4(transform) : o));
        }

        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public partial class GeometryInstance : GeometryObject
    {
        internal GeometryInstance(GeometryElement symbol, Transform transform) { SymbolGeometry = symbol; Transform = transform; }
        public GeometryElement SymbolGeometry { get; }
        public Transform Transform { get; }
        public GeometryElement GetSymbolGeometry() => SymbolGeometry;
        public GeometryElement GetSymbolGeometry(Transform transform) => SymbolGeometry.GetTransformed(transform);
        public GeometryElement GetInstanceGeometry() => SymbolGeometry.GetTransformed(Transform);
    }

    public partial class Element
    {
        /// <summary>The plain geometry of the stand-in: one box solid from the element's box.</summary>
        public GeometryElement get_Geometry(Options options)
        {
            var box = get_BoundingBox(null);
            return new GeometryElement(box == null ? new GeometryObject[0] : new GeometryObject[] { Solid.BoxI4(box.Min, box.Max, this) });
        }
    }

    public partial class Edge : GeometryObject
    {
        private readonly Curve curve;
        internal Edge(Curve curve, Reference reference) { this.curve = curve; Reference = reference; }
        public Curve AsCurve() => curve;
        public Curve AsCurveFollowingFace(Face face) => curve;
        public double ApproximateLength => curve.Length;
        public Reference Reference { get; }
        public IList<XYZ> Tessellate() => curve.Tessellate();
    }

    public partial class EdgeArray : IEnumerable
    {
        private readonly List<Edge> items = new List<Edge>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(Edge edge) => items.Add(edge);
        public Edge get_Item(int index) => items[index];
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Edge this[int index] => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class EdgeArrayArray : IEnumerable
    {
        private readonly List<EdgeArray> items = new List<EdgeArray>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(EdgeArray loop) => items.Add(loop);
        public EdgeArray get_Item(int index) => items[index];
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public EdgeArray this[int index] => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public abstract partial class Face : GeometryObject
    {
        public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();
        public Reference Reference { get; internal set; }
        public abstract double Area { get; }
        public abstract XYZ ComputeNormal(UV point);
        public abstract XYZ Evaluate(UV point);
        public abstract IntersectionResult Project(XYZ point);
        public abstract Transform ComputeDerivatives(UV point);

        public IList<CurveLoop> GetEdgesAsCurveLoops()
        {
            return EdgeLoops.Cast<EdgeArray>().Select(loop => CurveLoop.Create(loop.Cast<Edge>().Select(e => e.AsCurve()).ToList())).ToList();
        }
    }

    public partial class PlanarFace : Face
    {
        internal PlanarFace(XYZ origin, XYZ xVector, XYZ yVector, IList<XYZ> corners, Element owner)
        {
            Origin = origin;
            XVector = xVector.Normalize();
            YVector = yVector.Normalize();
            this.corners = corners;
            Reference = owner == null ? null : new Reference(owner) { ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_SURFACE };
            var loop = new EdgeArray();
            for (var i = 0; i < corners.Count; i++)
            {
                loop.Append(new Edge(Line.CreateBound(corners[i], corners[(i + 1) % corners.Count]), Reference));
            }
            EdgeLoops.Append(loop);
        }

        private readonly IList<XYZ> corners;
        public XYZ Origin { get; }
        public XYZ XVector { get; }
        public XYZ YVector { get; }
        public XYZ FaceNormal => XVector.CrossProduct(YVector).Normalize();

        public override double Area
        {
            get
            {
                var a = XYZ.Zero;
                for (var i = 0; i < corners.Count; i++) a += corners[i].CrossProduct(corners[(i + 1) % corners.Count]);
                return Math.Abs(a.DotProduct(FaceNormal)) / 2;
            }
        }

        public override XYZ ComputeNormal(UV point) => FaceNormal;
        public override XYZ Evaluate(UV point) => Origin + XVector * point.U + YVector * point.V;
        public override Transform ComputeDerivatives(UV point) => new Transform { Origin = Evaluate(point), BasisX = XVector, BasisY = YVector, BasisZ = FaceNormal };

        /// <summary>The foot of the point on the face's plane, when it falls inside the face; else null.</summary>
        public override IntersectionResult Project(XYZ point)
        {
            var v = point - Origin;
            var foot = point - FaceNormal * v.DotProduct(FaceNormal);
            var inside = true;
            for (var i = 0; i < corners.Count && inside; i++)
            {
                var a = corners[i]; var b = corners[(i + 1) % corners.Count];
                inside = (b - a).CrossProduct(foot - a).DotProduct(FaceNormal) >= -1e-9;
            }
            if (!inside) return null;
            var w = foot - Origin;
            return new IntersectionResult { XYZPoint = foot, Distance = Math.Abs(v.DotProduct(FaceNormal)), UVPoint = new UV(w.DotProduct(XVector), w.DotProduct(YVector)) };
        }

        internal PlanarFace TransformedI4(Transform t) => new PlanarFace(t.OfPoint(Origin), t.OfVector(XVector), t.OfVector(YVector), corners.Select(t.OfPoint).ToList(), null) { Reference = Reference };
    }

    public partial class IntersectionResult
    {
        public UV UVPoint { get; internal set; }
    }

    public partial class FaceArray : IEnumerable
    {
        private readonly List<Face> items = new List<Face>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(Face face) => items.Add(face);
        public Face get_Item(int index) => items[index];
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Face this[int index] => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class Solid : GeometryObject
    {
        public FaceArray Faces { get; } = new FaceArray();
        public EdgeArray Edges { get; } = new EdgeArray();
        internal XYZ Min4 { get; private set; }
        internal XYZ Max4 { get; private set; }
        public double Volume => Faces.Size == 0 ? 0 : Math.Abs((Max4.X - Min4.X) * (Max4.Y - Min4.Y) * (Max4.Z - Min4.Z));
        public double SurfaceArea => Faces.Cast<Face>().Sum(f => f.Area);

        public BoundingBoxXYZ GetBoundingBox() => new BoundingBoxXYZ { Min = Min4, Max = Max4 };

        /// <summary>An axis-aligned box: six planar faces, normals outward, and twelve edges.</summary>
        internal static Solid BoxI4(XYZ min, XYZ max, Element owner)
        {
            var s = new Solid { Min4 = min, Max4 = max };
            XYZ P(int i, int j, int k) => new XYZ(i == 0 ? min.X : max.X, j == 0 ? min.Y : max.Y, k == 0 ? min.Z : max.Z);
            var quads = new[]
            {
                new[] { P(0,0,0), P(0,1,0), P(1,1,0), P(1,0,0) }, // bottom, normal -Z
                new[] { P(0,0,1), P(1,0,1), P(1,1,1), P(0,1,1) }, // top, +Z
                new[] { P(0,0,0), P(1,0,0), P(1,0,1), P(0,0,1) }, // -Y
                new[] { P(1,1,0), P(0,1,0), P(0,1,1), P(1,1,1) }, // +Y
                new[] { P(0,1,0), P(0,0,0), P(0,0,1), P(0,1,1) }, // -X
                new[] { P(1,0,0), P(1,1,0), P(1,1,1), P(1,0,1) }, // +X
            };
            foreach (var q in quads)
            {
                s.Faces.Append(new PlanarFace(q[0], q[1] - q[0], q[3] - q[0], q, owner));
            }
            foreach (var e in s.Faces.Cast<Face>().SelectMany(f => f.EdgeLoops.get_Item(0).Cast<Edge>()))
            {
                var c = e.AsCurve();
                if (!s.Edges.Cast<Edge>().Any(x => x.AsCurve().GetEndPoint(0).IsAlmostEqualTo(c.GetEndPoint(1)) && x.AsCurve().GetEndPoint(1).IsAlmostEqualTo(c.GetEndPoint(0))))
                {
                    s.Edges.Append(e);
                }
            }
            return s;
        }

        internal Solid TransformedI4(Transform t)
        {
            var s = new Solid { Min4 = t.OfPoint(Min4), Max4 = t.OfPoint(Max4) };
            foreach (PlanarFace f in Faces) s.Faces.Append(f.TransformedI4(t));
            foreach (Edge e in Edges) s.Edges.Append(new Edge(e.AsCurve().CreateTransformed(t), e.Reference));
            return s;
        }
    }

    public partial class Transform
    {
        public Transform Inverse
        {
            get
            {
                // Orthonormal bases: the inverse is the transpose.
                var t = new Transform
                {
                    BasisX = new XYZ(BasisX.X, BasisY.X, BasisZ.X),
                    BasisY = new XYZ(BasisX.Y, BasisY.Y, BasisZ.Y),
                    BasisZ = new XYZ(BasisX.Z, BasisY.Z, BasisZ.Z),
                };
                t.Origin = -t.OfVector(Origin);
                return t;
            }
        }

        public static Transform operator *(Transform a, Transform b) => a.Multiply(b);

        public Transform Multiply(Transform right)
        {
            return new Transform { Origin = OfPoint(right.Origin), BasisX = OfVector(right.BasisX), BasisY = OfVector(right.BasisY), BasisZ = OfVector(right.BasisZ) };
        }
    }
}
