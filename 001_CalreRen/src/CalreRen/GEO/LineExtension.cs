/*
 * Helpers for Revit Lines: choosing a left endpoint, writing an equation text so collinear lines
 * compare equal, measuring distances and lengths, extending a line, and classifying a curve
 * against a line through two points by the sign of a 2D cross product.
 */
using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO
{
    public static class LineExtension
    {
        /// <summary>
        /// Angle tolerance in radians for GetLeftPoint, about 0.15 degrees.
        /// </summary>
        private const double Tolerance = 0.0026;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ GetLeftPoint(this Line line)
        {
            // Endpoint 0 is returned in these cases: the line is within Tolerance of +X or −X, or
            // its angle to +Y falls in 0.0013–0.0039 rad or in π−0.0039 to π−0.0013 rad. Any other
            // line returns the endpoint with the smaller X.
            if (line.Direction.AngleTo(XYZ.BasisX) <= Tolerance)
                return line.GetEndPoint(0);
            else if (line.Direction.AngleTo(XYZ.BasisX) >= Math.PI - Tolerance)
                return line.GetEndPoint(0);
            else if (line.Direction.AngleTo(XYZ.BasisY) < Math.PI - Tolerance + Tolerance / 2 && line.Direction.AngleTo(XYZ.BasisY) > Math.PI - Tolerance - Tolerance / 2)
                return line.GetEndPoint(0);
            else if (line.Direction.AngleTo(XYZ.BasisY) > Tolerance - Tolerance / 2 && line.Direction.AngleTo(XYZ.BasisY) < Tolerance + Tolerance / 2)
                return line.GetEndPoint(0);
            return line.GetEndPoint(0).X < line.GetEndPoint(1).X ? line.GetEndPoint(0) : line.GetEndPoint(1);
        }

        /// <summary>
        /// Coordinates are compared at 8 decimals. A sloped line gives its slope and Y intercept at 8
        /// decimals, so collinear pieces share it. For example, (0,0)→(2,1) gives "y=0.5x+0".
        /// Vertical lines give "x=…" and horizontal ones "y=…", and when both X and Y match the
        /// default 无穷大 text stays.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLinePara(this Line line)
        {
            var ep0 = line.GetEndPoint(0);
            var ep1 = line.GetEndPoint(1);
            // ds1/ds2 is the slope k, and ep0.Y − k·ep0.X is the Y intercept. The division is only
            // reached when the rounded X values differ, so ds2 is nonzero there.
            var ds1 = ep0.Y - ep1.Y;
            var ds2 = ep0.X - ep1.X;
            var result2 = "无穷大";
            if (Math.Round(ep0.Y, 8) != Math.Round(ep1.Y, 8) && Math.Round(ep0.X, 8) != Math.Round(ep1.X, 8))
            {
                result2 = string.Format("{0}={1}{2}+{3}", "y", Math.Round(ds1 / ds2, 8), "x", Math.Round(ep0.Y - ds1 / ds2 * ep0.X, 8));
            }
            else if (Math.Round(ep0.Y, 8) != Math.Round(ep1.Y, 8) && Math.Round(ep0.X, 8) == Math.Round(ep1.X, 8))
            {
                result2 = string.Format("{0}={1}", "x", ep0.X);
            }
            else if (Math.Round(ep0.Y, 8) == Math.Round(ep1.Y, 8) && Math.Round(ep0.X, 8) != Math.Round(ep1.X, 8))
            {
                result2 = string.Format("{0}={1}", "y", ep0.Y);
            }
            return result2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetDistanceOnPlane(this Line line, XYZ point)
        {
            // Project gives the nearest point on the line, and its parameter is evaluated back to
            // that point. The full 3D distance to point is then passed to ClipperUtil.Round.
            return ClipperUtil.Round((line.Evaluate(line.Project(point).Parameter, false) - point).GetLength());
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line GetExtensionedLine(this Line line, double length)
        {
            var s = line.GetEndPoint(0);
            var e = line.GetEndPoint(1);
            var v = e - s;
            var dir = v.Normalize();
            // Each end moves outward by length along the direction. For example, (0,0,0)–(10,0,0)
            // with 2 becomes (−2,0,0)–(12,0,0), and a negative length shortens the line.
            var sp = s - dir * length;
            var ep = e + dir * length;
            return Line.CreateBound(sp, ep);
        }

        /// <summary>
        /// 曲线与过 p1、p2 的直线在平面（XY）上的关系：3 为曲线两端分处直线两侧（相交），
        /// 1 为起点在直线上，2 为终点在直线上，0 为两端在同一侧
        /// </summary>
        public static int CheckPointOnProjectPointAndLine(this Curve curve, XYZ p1, XYZ p2)
        {
            double side0 = Side(p1, p2, curve.GetEndPoint(0));
            double side1 = Side(p1, p2, curve.GetEndPoint(1));
            // The start is tested before the end, so a curve touching the line at both ends
            // returns 1. The 1e-9 limit applies to the raw cross product, which scales with the
            // distance from p1 to p2.
            if (Math.Abs(side0) < 1e-9)
                return 1;
            if (Math.Abs(side1) < 1e-9)
                return 2;
            return side0 * side1 < 0 ? 3 : 0;
        }

        private static double Side(XYZ p1, XYZ p2, XYZ point)
        {
            // Z of (p2−p1)×(point−p1): positive left of p1→p2, negative right. With p1 (0,0), p2
            // (1,0) and point (0,1), it gives 1.
            return (p2.X - p1.X) * (point.Y - p1.Y) - (p2.Y - p1.Y) * (point.X - p1.X);
        }

        /// <summary>
        /// 直线的中点
        /// </summary>
        public static XYZ GetMiddlePointUseIn(this Line line)
        {
            return (line.GetEndPoint(0) + line.GetEndPoint(1)) / 2;
        }

        /// <summary>
        /// 直线在平面（XY）上的长度
        /// </summary>
        public static double Curve2Length(this Line line)
        {
            XYZ p0 = line.GetEndPoint(0), p1 = line.GetEndPoint(1);
            return Math.Sqrt((p0.X - p1.X) * (p0.X - p1.X) + (p0.Y - p1.Y) * (p0.Y - p1.Y));
        }
    }
}
