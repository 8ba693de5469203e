/*
 * Plane helpers: a test of whether a line runs parallel to a plane, and a transform from world
 * coordinates into plane coordinates.
 */
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

public static class PlaneExtension
{
    /// <summary>
    ///     判断曲线是否三维平行于平面
    /// </summary>
    /// <param name="plane"></param>
    /// <param name="curve"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsCurveInPlane(this Plane plane, Curve curve)
    {
        if (curve is not Line
                line) // 保留将多段线在指定面坐标系投影的方法。因为如果通过TransFormPoints转换点来确定是否在一个三维平面中有可能出现误判。
            return false;
        // The line's direction dotted with the unit normal is zero when the direction lies in the
        // plane, which makes the scaled normal zero-length. The line's position is not checked,
        // and any curve that is not a Line gives false.
        if (plane.Normal.Normalize().Multiply(line.Direction.Normalize().DotProduct(plane.Normal.Normalize())).IsZeroLength())
            return true;
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Transform GetTransform(this Plane plane)
    {
        // The frame uses the plane's origin, YVec and Normal, with X rebuilt as Y × Z. Inverting
        // it maps world points into plane coordinates.
        Transform transform = Transform.Identity;
        transform.Origin = plane.Origin;
        transform.BasisY = plane.YVec;
        transform.BasisZ = plane.Normal;
        transform.BasisX = transform.BasisY.CrossProduct(transform.BasisZ);
        transform = transform.Inverse;
        return transform;
    }
}
