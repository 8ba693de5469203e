using Autodesk.Revit.DB;
using System;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// Line类扩展方法
    /// </summary>
    internal static class LineMethod
    {
        /// <summary>
        /// 获取Line于平面的交点
        /// </summary>
        /// <param name="line"></param>
        /// <param name="planePoint"></param>
        /// <param name="planeNormal"></param>
        /// <returns></returns>
        public static XYZ GetIntersectWithPlane(this Line line,XYZ planePoint,XYZ planeNormal)
        {
            // Intersects the infinite line through both end points with the plane, so the point
            // returned may lie beyond the segment.
            XYZ p0 = line.GetEndPoint(0);
            XYZ p1 = line.GetEndPoint(1);
            double pp = p1.Subtract(p0).DotProduct(planeNormal);
            // A direction almost perpendicular to the normal means the line is parallel to the
            // plane, so null is returned instead of dividing by near zero.
            if (Math.Abs(pp) < MethodCollect.Tolerance)
                return null;
            // The ratio keeps its sign, so the result may lie on the far side of
            // p0 from p1. Example: p0 at Z=0, p1 at Z=10 and a plane at Z=5 with normal +Z give
            // df=0.5 and a point at Z=5.
            double df = (planePoint - p0).DotProduct(planeNormal) / pp;
            return p0 + df * (p1 - p0);
        }
        /// <summary>
        /// 直线延长
        /// </summary>
        /// <param name="line"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static Line Extend(this Line line,double length)
        {
            XYZ p0 = line.GetEndPoint(0);
            XYZ p1 = line.GetEndPoint(1);
            XYZ pp = p1.Subtract(p0);
            XYZ p = pp.Normalize();
            // Only the end at p1 moves and p0 stays. Example: (0,0,0)-(10,0,0) extended by 5 gives
            // (0,0,0)-(15,0,0).
            XYZ p2 = p1 + length * p;
            return Line.CreateBound(p0, p2);
        }
        /// <summary>
        /// 获取Line于平面的交点
        /// </summary>
        /// <param name="line"></param>
        /// <param name="plane"></param>
        /// <returns></returns>
        public static XYZ GetIntersectWithPlane(this Line line,Plane plane)
        {
            XYZ p0 = line.GetEndPoint(0);
            XYZ p1 = line.GetEndPoint(1);

            XYZ p3 = p1 - p0;
        
            double pp = p3.DotProduct(plane.Normal);
            if (Math.Abs(pp) < MethodCollect.Tolerance)
                return null;
            double df = (plane.Origin - p0).DotProduct(plane.Normal) / pp;
            return p0 + df * (p1 - p0);
        }
        /// <summary>
        /// 判断两个线是否相同
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        internal static bool IsEqual(this Line line1, Line line2)
        {
            SetComparisonResult result = line1.Intersect(line2);
            // Only the start point and the direction are compared, so the same segment drawn in
            // reverse counts as different.
            bool b = line1.Origin.IsAlmostEqualTo(line2.Origin);
            bool b1 = line1.Direction.IsAlmostEqualTo(line2.Direction);
            return b && b1;
        }
        /// <summary>
        /// 将Line转为绑定在Z轴上的线
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static Line ToZero(this Line line)
        {
            // Moves the line down by its start Z, so the start lands at Z=0 and the end keeps its
            // height relative to the start.
            double z = line.GetEndPoint(0).Z;
            return line.CreateTransformed(Transform.CreateTranslation(new XYZ(0, 0, -z))) as Line;
        }
        /// <summary>
        /// 将线转绑定到标高
        /// </summary>
        /// <param name="line"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        public static Line ToLevel(this Line line,double z)
        {
            // Adds z to the current heights rather than setting them; call ToZero first to put the
            // start exactly at z.
            return line.CreateTransformed(Transform.CreateTranslation(new XYZ(0, 0, z))) as Line;
        }

    }
}
