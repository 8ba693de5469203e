/*
 * Geometry helpers for Revit lines: guarded creation, a Z shift, endpoint equality, plan
 * parallelism, the gap between parallel lines, and extension past the ends. Parallelism and
 * extension use each line's direction flattened onto the XY plane, so they judge lines by their
 * plan projection.
 */
using System;
using Autodesk.Revit.DB;
using XYZ = Autodesk.Revit.DB.XYZ;

#region

#endregion
public static class BrirodorLineExtend
{
    /// <summary>
    ///     Create.
    /// </summary>
    /// <param name="pt1">First point of the line.</param>
    /// <param name="pt2">Second point of the line.</param>
    public static Line CreateBoundExt(XYZ pt1, XYZ pt2)
    {
        // Returns null instead of a line when IsAlmostEqualTo reports the two points as equal.
        return !pt1.IsAlmostEqualTo(pt2) ? Line.CreateBound(pt1, pt2) : null;
    }

    public static Line NewZ(this Line line, double dZ = 0)
    {
        var ptStart = line.GetEndPoint(0);
        var ptEnd = line.GetEndPoint(1);
        // A dZ of 0 keeps the original ends, so the line is simply copied. Otherwise both ends
        // take Z = dZ; for example, (0,0,5)-(10,0,5) with dZ 3 gives (0,0,3)-(10,0,3).
        if (0 != dZ)
        {
            ptStart = new XYZ(ptStart.X, ptStart.Y, dZ);
            ptEnd = new XYZ(ptEnd.X, ptEnd.Y, dZ);
        }
        return Line.CreateBound(ptStart, ptEnd);
    }

    public static bool IsEqual(this Line line1, Line line2, bool useDirection = false, double tolerance = 0)
    {
        var ptStart1 = line1.GetEndPoint(0);
        var ptEnd1 = line1.GetEndPoint(1);

        var ptStart2 = line2.GetEndPoint(0);
        var ptEnd2 = line2.GetEndPoint(1);

        if (useDirection)
        {
            return ptStart1.IsAlmostEqualTo(ptStart2, tolerance) && ptEnd1.IsAlmostEqualTo(ptEnd2, tolerance);
        }
        // Without direction, a reversed line also counts as equal: start matching end and end
        // matching start.
        return (ptStart1.IsAlmostEqualTo(ptStart2, tolerance) && ptEnd1.IsAlmostEqualTo(ptEnd2, tolerance)) ||
               (ptStart1.IsAlmostEqualTo(ptEnd2, tolerance) && ptEnd1.IsAlmostEqualTo(ptStart2, tolerance));
    }

    public static bool IsParallel(this Line line1, Line line2, double tolerance = 0,
        bool hasDirection = false)
    {
        var dir1 = line1.Direction;
        dir1 = new XYZ(dir1.X, dir1.Y, 0).Normalize();
        var dir2 = line2.Direction;
        dir2 = new XYZ(dir2.X, dir2.Y, 0).Normalize();
        var dirDot = dir1.DotProduct(dir2);
        // For directions (1,0,0) and (-1,0,0) the dot product is -1. Without hasDirection, |1 - 1|
        // = 0 passes; with it, |-1 - 1| = 2 fails.
        return hasDirection ? Math.Abs(dirDot - 1) <= tolerance : Math.Abs(Math.Abs(dirDot) - 1) <= tolerance;
    }

    public static double DistToParallelLine(this Line line1, Line line2)
    {
        var result = -1.0;
        // Returns -1 when the lines are not parallel at zero tolerance. Otherwise it returns the
        // distance from line1's start point to the point Project places it at on line2.
        if (!line1.IsParallel(line2)) return result;

        var point = line1.GetEndPoint(0);
        IntersectionResult projection = line2.Project(point);
        result = projection.Distance;
        return result;
    }

    public static Line Extend(this Line line1, double distStart, double distEnd)
    {
        XYZ ptStart = XYZ.Zero;
        XYZ ptEnd = XYZ.Zero;
        var vector = line1.Direction;
        // distStart must be zero or negative and distEnd zero or positive. For (0,0,0)-(10,0,0),
        // Extend(-2, 3) gives (-2,0,0)-(13,0,0); because the step vector is horizontal, the new
        // ends keep their original Z.
        vector = new XYZ(vector.X, vector.Y, 0).Normalize();

        if (distStart < 0)
        {
            ptStart = line1.GetEndPoint(0) + distStart * vector;
        }
        else if (distStart > 0)
        {
            throw new Exception("start distance must be less than 0");
        }
        else
        {
            ptStart = line1.GetEndPoint(0);
        }

        if (distEnd > 0)
        {
            ptEnd = line1.GetEndPoint(1) + distEnd * vector;
        }
        else if (distEnd < 0)
        {
            throw new Exception("end distance must be greater than 0");
        }
        else
        {
            ptEnd = line1.GetEndPoint(1);
        }
        return Line.CreateBound(ptStart, ptEnd);
    }
}
