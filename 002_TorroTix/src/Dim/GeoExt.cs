using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Dim
{
    /// <summary>
    /// Small geometry, unit and category helpers that the dimension helpers call.
    /// </summary>
    public static class GeoExt
    {
        /// <summary>毫米转英尺</summary>
        public static double MilliMeterToFeet(this double mm)
        {
            return mm / 304.8;
        }

        /// <summary>Equal once both are rounded to 4 decimals.</summary>
        public static bool IsRoundAlmostEqualTo(this double a, double b)
        {
            return Math.Round(a, 4) == Math.Round(b, 4);
        }

        /// <summary>The point rounded to 6 decimals, as a value: equal points give equal hashes.</summary>
        public static (double X, double Y, double Z) ToPoint3d(this XYZ p)
        {
            return (Math.Round(p.X, 6), Math.Round(p.Y, 6), Math.Round(p.Z, 6));
        }

        /// <summary>The vector from this point to the other.</summary>
        public static XYZ To(this XYZ from, XYZ to)
        {
            return to - from;
        }

        /// <summary>True when the two directions are perpendicular.</summary>
        public static bool IsPerp(this XYZ dir1, XYZ dir2)
        {
            return Math.Abs(dir1.Normalize().DotProduct(dir2.Normalize())) < 1e-6;
        }

        /// <summary>The distance between the points measured along dir.</summary>
        public static double DirDistanceTo(this XYZ p1, XYZ p2, XYZ dir)
        {
            return Math.Abs((p2 - p1).DotProduct(dir.Normalize()));
        }

        /// <summary>The foot of the point on the plane through origin with this normal.</summary>
        public static XYZ ProjectToPlane(this XYZ p, XYZ origin, XYZ normal)
        {
            XYZ n = normal.Normalize();
            return p - n * (p - origin).DotProduct(n);
        }

        /// <summary>The element's point: a point location's point, or the middle of a curve location.</summary>
        public static XYZ ToPoint(this Location location)
        {
            if (location is LocationPoint lp) return lp.Point;
            if (location is LocationCurve lc) return lc.Curve.Evaluate(0.5, true);
            return null;
        }

        public static XYZ StartPoint(this Curve curve)
        {
            return curve.GetEndPoint(0);
        }

        public static bool CategoryEquals(this Category category, BuiltInCategory bic)
        {
            return category != null && category.Id.IntegerValue == (int)bic;
        }

        /// <summary>The line moved sideways by distance, across its direction in the plane of the normal.</summary>
        public static Line CreateOffsetLine(this Line line, double distance, XYZ normal)
        {
            XYZ offset = line.Direction.CrossProduct(normal).Normalize() * distance;
            return Line.CreateBound(line.GetEndPoint(0) + offset, line.GetEndPoint(1) + offset);
        }

        /// <summary>The point where the two lines cross, or null.</summary>
        public static XYZ IntersectionPoints(this Line line1, Line line2)
        {
            if (line1.Intersect(line2, out IntersectionResultArray results) != SetComparisonResult.Overlap || results == null || results.Size == 0)
                return null;
            return results.get_Item(0).XYZPoint;
        }

        /// <summary>Geometry options that give faces with references, hidden ones included.</summary>
        public static Options GetDirectionalFaceOptions(this Element element)
        {
            return new Options { ComputeReferences = true, IncludeNonVisibleObjects = true };
        }

        /// <summary>The faces of the element's solids, those of its symbol geometry included.</summary>
        public static IEnumerable<Face> GetFaces(this Element element, Options options)
        {
            GeometryElement geometry = element.get_Geometry(options);
            return geometry == null ? Enumerable.Empty<Face>() : FacesOf(geometry);
        }

        private static IEnumerable<Face> FacesOf(GeometryElement geometry)
        {
            foreach (GeometryObject obj in geometry)
            {
                if (obj is Solid solid)
                {
                    foreach (Face face in solid.Faces) yield return face;
                }
                else if (obj is GeometryInstance instance)
                {
                    foreach (Face face in FacesOf(instance.GetSymbolGeometry())) yield return face;
                }
            }
        }

        /// <summary>The face's edges, moved by the link transform, laid on the plane (the face is parallel to it).</summary>
        public static List<Curve> CurveUiInPlane(this PlanarFace face, Plane plane, Document doc, Transform transform)
        {
            XYZ n = plane.Normal.Normalize();
            var result = new List<Curve>();
            foreach (Curve edge in face.EdgeCurves())
            {
                Curve c = transform == null ? edge : edge.CreateTransformed(transform);
                XYZ shift = -n * (c.GetEndPoint(0) - plane.Origin).DotProduct(n);
                result.Add(c.CreateTransformed(Transform.CreateTranslation(shift)));
            }
            return result;
        }
    }
}
