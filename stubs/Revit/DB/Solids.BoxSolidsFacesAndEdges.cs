// A stand-in for Revit's API, written for this project's callers: planes, loops, plain box solids with planar faces and edges, and curve intersections for 001_CalreRen/GEO.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Plane
    {


        public static Plane CreateByThreePoints(XYZ p0, XYZ p1, XYZ p2)
        {
            var n = (p1 - p0).CrossProduct(p2 - p0).Normalize();
            return CreateByNormalAndOrigin(n, p0);
        }
    }


    public partial class IntersectionResultArray : IEnumerable
    {
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public IntersectionResult this[int index] => items[index];
        internal void Add(IntersectionResult r) => items.Add(r);
    }

    public abstract partial class Curve
    {
        /// <summary>
        /// Ignores the start parameter, unlike Revit, which gives (raw − start) / (end − start);
        /// the two agree only when the start is 0.
        /// </summary>
        public double ComputeNormalizedParameter(double rawParameter) => rawParameter / GetEndParameter(1);
    }

    public partial class CurveLoop : IEnumerable<Curve>
    {


        public static CurveLoop CreateViaCopy(CurveLoop original) => Create(original.curves);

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

    }

    public partial class CurveArray : IEnumerable
    {
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Curve this[int index] => items[index];
        public void Clear() => items.Clear();
    }


    public partial class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        /// <summary>
        /// Only solids are moved, each to the axis-aligned box of its two transformed corners;
        /// other objects come back unmoved, unlike Revit, which transforms every object.
        /// </summary>
        public GeometryElement GetTransformed(Transform transform)
        {
            return new GeometryElement(this.Select(o => o is Solid s ? s.Transformed(transform) : o));
        }

    }

    public partial class GeometryInstance : GeometryObject
    {
        public GeometryElement GetSymbolGeometry(Transform transform) => SymbolGeometry.GetTransformed(transform);
    }

    public partial class Edge : GeometryObject
    {
        internal Edge(Curve curve, Reference reference) { this.curve = curve; Reference = reference; }
        /// <summary>
        /// The face is ignored, unlike Revit, which orients the curve to follow the face.
        /// </summary>
        public Curve AsCurveFollowingFace(Face face) => curve;
        public double ApproximateLength => curve.Length;
        public Reference Reference { get; }
    }

    public partial class EdgeArray : IEnumerable
    {
        public bool IsEmpty => items.Count == 0;
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Edge this[int index] => items[index];
    }

    public partial class EdgeArrayArray : IEnumerable
    {
        public bool IsEmpty => items.Count == 0;
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public EdgeArray this[int index] => items[index];
    }

    public abstract partial class Face : GeometryObject
    {
        /// <summary>
        /// Null here; Revit returns the point, derivatives and normal at the UV point.
        /// </summary>
        public virtual Transform ComputeDerivatives(UV point) => null;

    }

    public partial class PlanarFace : Face
    {
        internal PlanarFace(XYZ origin, XYZ xVector, XYZ yVector, IList<XYZ> corners, Element owner)
        {
            Origin = origin;
            XVector = xVector.Normalize();
            YVector = yVector.Normalize();
            FaceNormal = XVector.CrossProduct(YVector).Normalize();
            polygon = corners.ToList();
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


                

        internal PlanarFace Transformed(Transform t) => new PlanarFace(t.OfPoint(Origin), t.OfVector(XVector), t.OfVector(YVector), corners.Select(t.OfPoint).ToList(), null) { Reference = Reference };
    }

    public partial class FaceArray : IEnumerable
    {
        public bool IsEmpty => items.Count == 0;
        public void Append(Face face) => items.Add(face);
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Face this[int index] => items[index];
    }

    public partial class Solid : GeometryObject
    {
        public BoundingBoxXYZ GetBoundingBox() => new BoundingBoxXYZ { Min = Min, Max = Max };

        internal Solid Transformed(Transform t)
        {
            XYZ a = t.OfPoint(Min), b = t.OfPoint(Max);
            return new Solid(new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)), new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)));
        }
    }

    public partial class Transform
    {

        public static Transform operator *(Transform a, Transform b) => a.Multiply(b);

        public Transform Multiply(Transform right)
        {
            return new Transform { Origin = OfPoint(right.Origin), BasisX = OfVector(right.BasisX), BasisY = OfVector(right.BasisY), BasisZ = OfVector(right.BasisZ) };
        }
    }
}
