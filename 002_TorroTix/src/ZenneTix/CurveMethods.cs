/*
 * Geometry helpers for Revit curves and points. They cover intersection points, a sideways offset,
 * tests for lying in a plane or a region, endpoint comparisons with a 2 mm tolerance, and nearest
 * or farthest point searches. The tolerance checks use the IsNearTo point extension, where flag 2
 * means 2 mm per axis. The region test uses InRegion.
 */
namespace ZenneTix
{
    #region Namespaces
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.DB;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB.Structure;
    using System.Runtime.CompilerServices;

    #endregion

    /// <summary> 线的方法 </summary>
    internal static class CurveMethods
    {

        /// <summary> 相交的线 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<XYZ> GetCurveIntersection(this Curve curve1, Curve curve2)
        {
            // Only an Overlap result reads the intersection array; any other result gives an empty
            // list.
            var result = curve1.Intersect(curve2, out IntersectionResultArray results);
            return result == SetComparisonResult.Overlap ?
                results.Cast<IntersectionResult>().Select(r => r.XYZPoint).ToList() :
                new List<XYZ>();
        }

        /// <summary> 偏移曲线 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Curve MakeOffset(this Curve curve, XYZ normal, double distance)
        {
            // The offset direction is normal × (end − start), so the side the curve moves to
            // depends on endpoint order and the sign of normal; distance is in internal units.
            var distV = normal.CrossProduct(curve.GetEndPoint(1) - curve.GetEndPoint(0));
            distV = distV.Normalize();
            return curve.CreateTransformed(Transform.CreateTranslation(distance * distV));
        }

        /// <summary> 是否在一个平面内 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InPlane(this Curve curve, PlanarFace face)
        {
            // The second condition requires the curve's two endpoints to have local Z values
            // within 0.0003 of each other, in the frame from GetTransFormToXY at the face origin.
            var transform = face.Origin.GetTransFormToXY(face.FaceNormal);
            return Math.Abs(curve.GetEndPoint(0).TransformTo(transform).Z + face.EdgeLoops.get_Item(0).get_Item(0).AsCurve().
                GetEndPoint(0).TransformTo(transform).Z) < 0.0003 &&
                Math.Abs(curve.GetEndPoint(0).TransformTo(transform).Z - curve.GetEndPoint(1).TransformTo(transform).Z) < 0.0003;
        }

        /// <summary> 是否是连线，既不相交但偏移距离小于给定阈值（2mm） </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsConnectdLine(this Curve curve1, Curve curve2)
        {
            // Returns true when any endpoint of one curve is within 2 mm on every axis of any
            // endpoint of the other; whether the curves cross is not checked.
            var pts1 = new List<XYZ> { curve1.GetEndPoint(0), curve1.GetEndPoint(1) };
            var pts2 = new List<XYZ> { curve2.GetEndPoint(0), curve2.GetEndPoint(1) };
            foreach (var pt1 in pts1)
            {
                foreach (var pt2 in pts2)
                {
                    if (pt1.IsNearTo(pt2, 2)) return true;
                }
            }
            return false;
        }

        /// <summary> 是否是同一条线，端点偏差小于给定阈值（2mm） </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsSameCurve(this Curve curve1, Curve curve2)
        {
            // Endpoints are compared in order, so the same curve with reversed direction does not
            // match.
            return curve1.GetEndPoint(0).IsNearTo(curve2.GetEndPoint(0), 2) &&
                curve1.GetEndPoint(1).IsNearTo(curve2.GetEndPoint(1), 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ FarToPt(this XYZ pt, List<XYZ> points)
        {
            // Starts at distance 0 with a zero point, so an empty list, or points that all
            // coincide with pt, gives the origin (0,0,0).
            var dis = 0.0;
            var ptResult = new XYZ();
            foreach (var p in points)
            {
                var distance = pt.DistanceTo(p);
                if (distance > dis)
                {
                    dis = distance;
                    ptResult = p;
                }
            }
            return ptResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ NearToPt(this XYZ pt, List<XYZ> points)
        {
            // Starts at double.MaxValue with a zero point; an empty list gives the origin, and on
            // ties the first point found is kept.
            var dis = double.MaxValue;
            var ptResult = new XYZ();
            foreach (var p in points)
            {
                var distance = pt.DistanceTo(p);
                if (distance < dis)
                {
                    dis = distance;
                    ptResult = p;
                }
            }
            return ptResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ GetMidPoint(this Curve curve)
        {
            // This is the chord midpoint; for an arc it is not a point on the curve.
            return (curve.GetEndPoint(0) + curve.GetEndPoint(1)) / 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InFace(this Curve curve, PlanarFace face)
        {
            // Only the two endpoints are tested with the face's InFace, not the points between
            // them.
            return face.InFace(curve.GetEndPoint(0)) && face.InFace(curve.GetEndPoint(1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InFace(this Curve curve, List<CurveLoop> loops)
        {
            // Collects the tessellated points of every loop in order, giving the polygon that
            // InRegion walks around.
            var pts = new List<XYZ>();
            foreach (var loop in loops)
                foreach (var c in loop)
                    pts.AddRange(c.Tessellate());
            // Keeps the first occurrence of each point within the default tolerance, which removes
            // the corners shared by consecutive curves.
            pts = pts.Where((x, i) => pts.FindIndex(z => z.IsAlmostEqualTo(x)) == i).ToList();
            // The region normal is built from the first, second and last points, so those three
            // must not be collinear.
            var normal = (pts.First() - pts.ElementAt(1)).Normalize().CrossProduct((pts.First() - pts.Last()).Normalize());
            return curve.GetEndPoint(0).InRegion(pts, normal) && curve.GetEndPoint(1).InRegion(pts, normal);
        }
    }
}
