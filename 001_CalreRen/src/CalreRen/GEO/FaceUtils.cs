/*
 * Extension methods that read the boundary of a PlanarFace: its edge loops as CurveLoops, all its
 * edge curves as one flat list, its distinct vertices and its unit normal. Each method walks
 * face.EdgeLoops. GetLoops and GetPts read edges with AsCurveFollowingFace, which orients them
 * along the face's loops, while GetAllCurves uses each edge's own direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

public static class FaceUtils
{
    /// <summary>
    ///     计算面到面最小平面距离
    /// </summary>
    /// <param name="face1"></param>
    /// <param name="face2"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static double DistanceToFace(this PlanarFace face1, PlanarFace face2)
    {
        XYZ origin0 = face1.Origin;
        Transform transform = face2.GetTransform(null);
        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<CurveLoop> GetLoops(this PlanarFace face)
    {
        var loops = new List<CurveLoop>();

        // Each edge loop, outer and inner alike, becomes one CurveLoop, and each curve is cloned
        // before it is appended.
        foreach (object loop in face.EdgeLoops)
        {
            var array = (EdgeArray)loop;
            var curveLoop = new CurveLoop();

            foreach (Edge edge in array)
            {
                Curve curve = edge.AsCurveFollowingFace(face);

                curveLoop.Append(curve.Clone());
            }

            loops.Add(curveLoop);
        }

        return loops;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<Curve> GetAllCurves(this PlanarFace face)
    {
        EdgeArrayArray loops = face.EdgeLoops;
        List<Curve> rCurves = new List<Curve>();
        // Loops are not kept apart: every edge of every loop ends up in one list, each as a cloned
        // curve.
        foreach (EdgeArray array in loops)
        foreach (Edge edge in array)
            rCurves.Add(edge.AsCurve().Clone());

        return rCurves;
    }

    /// <summary>
    ///     <para>获取面的顶点，不包括重复点</para>
    /// </summary>
    /// <param name="face"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<XYZ> GetPts(this PlanarFace face)
    {
        var pts = new List<XYZ>();
        foreach (object loop in face.EdgeLoops)
        {
            var array = (EdgeArray)loop;

            foreach (Edge edge in array)
            {
                XYZ point0 = edge.AsCurveFollowingFace(face).GetEndPoint(0);
                XYZ point1 = edge.AsCurveFollowingFace(face).GetEndPoint(1);

                pts.Add(point0);
                pts.Add(point1);
            }
        }

        // An entry is kept only if it is the first point IsAlmostEqualTo it. Each shared corner
        // appears twice, so the eight endpoints of a square face reduce to four.
        pts = pts
            .Where((x, i) => pts.FindIndex(z => z.IsAlmostEqualTo(x)) == i)
            .ToList();

        return pts;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static XYZ GetNormal(this PlanarFace face)
    {
        XYZ rVectors;
        // A face with no edge loops gives null. Otherwise the normal at UV (0,0) is returned,
        // which is the same everywhere on a plane.
        if (!face.EdgeLoops.IsEmpty)
            rVectors = face.ComputeNormal(UV.Zero).Normalize();
        else
            return null;

        return rVectors;
    }
}
