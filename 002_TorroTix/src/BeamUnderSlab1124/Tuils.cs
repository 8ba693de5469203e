/*
 * Tolerance helpers and equality comparers for Revit geometry. Util holds a fixed absolute
 * tolerance of 1e-4 and the zero and equality tests built on it, which the beam code applies to
 * lengths in feet, unit-vector components and angles in radians. CurveComparer treats curves as
 * equal when their ends match in either order. XyzEqualityComparer compares points within a chosen
 * tolerance. Both comparers supply the hash codes that sets and dictionaries need.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;

namespace BeamUnderSlab1124
{
    // 几何计算的辅助类型
    internal class Util
    {
        // 误差值
        private const double _eps = 1.0e-4;

        public static double Eps
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _eps; }
        }

        // 最小曲线长度（英尺）
        public static double MinLineLength
        {
            // 1e-4 divided by 304.8 mm per foot, that is 1e-4 mm expressed in feet, about 3.3e-7
            // ft.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _eps / 304.8; }
        }

        // 点在平面上的容差，定义为10乘MinLineLength
        public static double TolPointOnPlane
        {
            // Ten times MinLineLength, about 3.3e-6 ft.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 10 * MinLineLength; }
        }

        // 在给定容差内判断是否为0
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsZero(double a, double tolerance)
        {
            // Strict comparison: a value exactly at the tolerance is not zero, so IsZero(1e-4) is
            // false.
            return tolerance > Math.Abs(a);
        }

        // 按默认误差判断是否是0
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsZero(double a)
        {
            return IsZero(a, _eps);
        }


        // 判断是否相等
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsEqual(double a, double b)
        {
            // Absolute, not relative: IsEqual(0.99995, 1) is true and IsEqual(1000.0, 1000.0002)
            // is false.
            return IsZero(b - a);
        }
    }
    // 比较两条曲线的端点是否相同
    public class CurveComparer : IEqualityComparer<Curve>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Equals(Curve x, Curve y)
        {
            // Endpoints are compared with Revit's default tolerance, while the hash below rounds
            // at Util.Eps.
            if (x.GetEndPoint(0).IsAlmostEqualTo(y.GetEndPoint(0)) && x.GetEndPoint(1).IsAlmostEqualTo(y.GetEndPoint(1)))
            {
                return true;
            }
            else if (x.GetEndPoint(0).IsAlmostEqualTo(y.GetEndPoint(1)) && x.GetEndPoint(1).IsAlmostEqualTo(y.GetEndPoint(0)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetHashCode(Curve obj)
        {
            XyzEqualityComparer pointComparer = new XyzEqualityComparer(Util.Eps);
            int h0 = pointComparer.GetHashCode(obj.GetEndPoint(0));
            int h1 = pointComparer.GetHashCode(obj.GetEndPoint(1));
            // Taking the smaller of the two endpoint hashes gives a curve and its reverse the same
            // hash, matching Equals' acceptance of reversed curves.
            if (h0 <= h1)
            {
                return h0.ToString().GetHashCode();
            }
            else
            {
                return h1.ToString().GetHashCode();
            }

        }
    }

    // 比较两个点是不是相等
    public class XyzEqualityComparer : IEqualityComparer<XYZ>
    {
        // 定义误差
        private double _eps;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public XyzEqualityComparer(double eps)
        {
            _eps = eps;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Equals(
          XYZ p,
          XYZ q)
        {
            return p.IsAlmostEqualTo(q, _eps);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetHashCode(XYZ p)
        {
            // Each coordinate is divided by the tolerance, rounded and written as digits; with eps
            // 1e-4, (1.23456, 0, 0) gives "12346" + "0" + "0".
            string s = $"{Math.Round(p.X / _eps):0}"
              + $"{Math.Round(p.Y / _eps):0}"
              + $"{Math.Round(p.Z / _eps):0}";

            return s.GetHashCode();
        }
    }
}
