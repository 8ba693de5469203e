/*
 * Point helpers: a plan-view point-in-polygon test through the Clipper library, tolerance
 * comparisons in 3D and in plan, flattening to Z = 0, and vector differences. It also provides the
 * lexicographic ordering that CreateLineNoTransaction uses to fix line direction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using ClipperLib;

namespace CalreRen.GEO;

public static class XYZExtension
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int IsInPolygon(this XYZ checkPoint, List<XYZ> polygonPoints)
    {
        // Feet become integer micrometres for Clipper: 1 ft is 304.8 mm, and times 1000 that gives
        // 304800. Z is ignored. PointInPolygon returns 0 for outside, 1 for inside and -1 on the
        // boundary.
        var p = new IntPoint(checkPoint.X * 304.8 * 1000, checkPoint.Y * 304.8 * 1000);
        var pg = polygonPoints.Select(xyz => new IntPoint(xyz.X * 304.8 * 1000, xyz.Y * 304.8 * 1000)).ToList();
        return Clipper.PointInPolygon(p, pg);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsLocAlmostEqualTo(this XYZ point, XYZ otherPoint, double tolerance = 0.0001)
    {
        // Each axis is checked on its own, so points 0.00009 apart on every axis match even though
        // their distance is about 0.000156.
        bool isxAlmostEqualTo = BRIRODORUtil.IsAlmostEqual(point.X, otherPoint.X, tolerance);
        bool isyAlmostEqualTo = BRIRODORUtil.IsAlmostEqual(point.Y, otherPoint.Y, tolerance);
        bool iszAlmostEqualTo = BRIRODORUtil.IsAlmostEqual(point.Z, otherPoint.Z, tolerance);
        return isxAlmostEqualTo && isyAlmostEqualTo && iszAlmostEqualTo;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsAlmostEqualToOnPlane(this XYZ point0, XYZ point1, double tolerance = 0.0001)
    {
        bool isxAlmostEqualTo = BRIRODORUtil.IsAlmostEqual(point0.X, point1.X, tolerance);
        bool isyAlmostEqualTo = BRIRODORUtil.IsAlmostEqual(point0.Y, point1.Y, tolerance);
        return isxAlmostEqualTo && isyAlmostEqualTo;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static XYZ GetZeroHeightPoint(this XYZ point0)
    {
        return new XYZ(point0.X, point0.Y, 0);
    }

    /// <summary>
    /// 两点相减
    /// </summary>
    public static XYZ Minus(this XYZ first, XYZ second)
    {
        return first.Subtract(second);
    }

    /// <summary>
    /// 从本点指向另一点的向量
    /// </summary>
    public static XYZ DirectionVector(this XYZ start, XYZ end)
    {
        // The operand order is reversed relative to Minus: start.DirectionVector(end) equals
        // end.Minus(start).
        return end.Subtract(start);
    }

    /// <summary>
    /// 按 X、Y、Z 依次比较（容差见 DoubleExtensionClass），本点较小时为 true
    /// </summary>
    public static bool VecLessThan(this XYZ first, XYZ second)
    {
        if (!first.X.IsAlmostEqualTo(second.X))
            return first.X < second.X;
        if (!first.Y.IsAlmostEqualTo(second.Y))
            return first.Y < second.Y;
        if (!first.Z.IsAlmostEqualTo(second.Z))
            return first.Z < second.Z;
        // Points equal on all three axes give false in both directions.
        return false;
    }
}
