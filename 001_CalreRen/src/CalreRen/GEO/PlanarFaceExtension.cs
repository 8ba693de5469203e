/*
 * Builds transforms that take world coordinates into a local frame on a planar face, and offers a
 * point-on-face test. GetTransform gathers the face's loop points and sets an origin and axes from
 * the face's vectors. It then picks two reference points to fix which way X points. It returns the
 * inverse, so callers map world points into that frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

public static class PlanarFaceExtension
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Transform GetTransform(this PlanarFace face, int[] indexes)
    {
        Transform rTransform = Transform.Identity;
        List<XYZ> points = new List<XYZ>();
        foreach (CurveLoop cur in face.GetEdgesAsCurveLoops())
        {
            points.AddRange(cur.GetCurveLoopPoints());
        }

        XYZ maxZPt = points.MaxZPt();
        // vecHeight is the vertical gap between the face point at UV (0,0) and the point MaxZPt
        // picks. Subtracting it gives an origin with that point's Z, and isTran is true when the
        // gap is under 0.0001.
        XYZ vecHeight = new XYZ(0, 0, face.Evaluate(UV.Zero).Z - maxZPt.Z);
        bool isTran = BRIRODORUtil.IsAlmostEqual(vecHeight.GetLength(), 0);
        rTransform.Origin = face.Evaluate(UV.Zero) - vecHeight;
        XYZ xAxis = face.XVector, yAxis = face.YVector, uAxis = face.FaceNormal;
        // Each axis is flipped when needed so that it has a non-negative dot product with world X,
        // Y or Z.
        rTransform.BasisX = XYZ.BasisX.DotProduct(xAxis) < 0 ? xAxis.Negate() : xAxis;
        rTransform.BasisY = XYZ.BasisY.DotProduct(yAxis) < 0 ? yAxis.Negate() : yAxis;
        rTransform.BasisZ = XYZ.BasisZ.DotProduct(uAxis) < 0 ? uAxis.Negate() : uAxis;
        var ptXYZ = points.Select(pt => pt).ToArray();

        XYZ oldX1, oldX2;
        // When indexes has two entries, the reference points are chosen by their position in the
        // collected point list.
        if (indexes != null && indexes.Length >= 2)
        {
            oldX1 = ptXYZ[indexes[0]];
            oldX2 = ptXYZ[indexes[1]];
        }
        else
        {
            // Otherwise the points are sorted by Y, then by X when isTran is true or by Z when it
            // is not, and the lowest and highest become the reference points. A point within
            // tolerance of the current last key is skipped.
            SortedDictionary<XYZ, int> dicCoordinate = isTran
                ? new SortedDictionary<XYZ, int>(new XYZCompare(new[] { 1, 0 }))
                : new SortedDictionary<XYZ, int>(new XYZCompare(new[] { 1, 2 }));
            for (int i = 0; i < ptXYZ.Count(); i++)
            {
                if (!dicCoordinate.Keys.Any())
                {
                    dicCoordinate.Add(ptXYZ[i], i);
                }
                else
                {
                    if (ptXYZ[i].IsAlmostEqualTo(dicCoordinate.Keys.Last())) continue;

                    dicCoordinate.Add(ptXYZ[i], i);
                }
            }

            oldX1 = dicCoordinate.Keys.First();
            oldX2 = dicCoordinate.Keys.Last();
        }

        // The pair is swapped unless oldX1 lies in the +Y direction from oldX2.
        if (!oldX1.Subtract(oldX2).Normalize().IsAlmostEqualTo(XYZ.BasisY)) // 检查调整到： 上--》下
            (oldX1, oldX2) = (oldX2, oldX1);

        // When BasisX is neither the cross product of BasisZ and BasisY nor its negative, the X
        // and Z axes are swapped.
        if (!rTransform.BasisX.Add(rTransform.BasisZ.CrossProduct(rTransform.BasisY)).IsAlmostEqualTo(XYZ.Zero)
            && !rTransform.BasisX.Add(rTransform.BasisZ.CrossProduct(rTransform.BasisY).Negate())
                .IsAlmostEqualTo(XYZ.Zero))
            (rTransform.BasisX, rTransform.BasisZ) = (rTransform.BasisZ, rTransform.BasisX);

        // X is then made to point from oldX1 towards oldX2, and Z is made to have a non-negative
        // dot product with world Y.
        if (rTransform.BasisX.DotProduct(oldX2 - oldX1) < 0) rTransform.BasisX = rTransform.BasisX.Negate();

        if (rTransform.BasisZ.DotProduct(XYZ.BasisY) < 0) rTransform.BasisZ = rTransform.BasisZ.Negate();

        return rTransform.Inverse;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Transform GetOriginTransform(this PlanarFace face)
    {
        // ComputeDerivatives supplies the surface frame at UV (0,0). The origin and normal are
        // then set from the face, X is rebuilt as Y × Z, and the inverse is returned.
        var transform = face.ComputeDerivatives(UV.Zero);
        transform.Origin = face.Evaluate(UV.Zero);
        transform.BasisZ = face.FaceNormal;
        transform.BasisX = transform.BasisY.CrossProduct(transform.BasisZ);
        return transform.Inverse;
    }

    /// <summary>
    /// 点是否在平面面上（在面所在平面上，且落在面的范围内）
    /// </summary>
    public static bool IsPointInPlanarFace(this PlanarFace face, XYZ point)
    {
        // Project returns null when the point does not project onto the face. Otherwise the point
        // counts as on the face only when its distance to the projection is under 0.0001.
        IntersectionResult result = face.Project(point);
        return result != null && BRIRODORUtil.IsAlmostEqual(result.Distance, 0);
    }
}
