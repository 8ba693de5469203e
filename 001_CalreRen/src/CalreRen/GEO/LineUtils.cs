/*
 * Extension methods for Revit Lines. They cover the intersection of a bound line with a plane,
 * scaling a line's plan extent, an equality test, and flattening a line to Z = 0 or to a given
 * height. Both GetIntersectWithPlane overloads compute the signed distances of the two endpoints
 * from the plane. They return a point only when the endpoints lie on opposite sides by more than
 * GeoMath.Threshold.
 */
using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

public static class LineUtils
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static XYZ GetIntersectWithPlane(this Line line, XYZ planePoint, XYZ planeNormal)
    {
        XYZ startPoint = line.GetEndPoint(0),
            endPoint = line.GetEndPoint(1);
        // The normal is normalized so that the threshold tests compare real distances.
        planeNormal = planeNormal.Normalize();
        // This branch handles a start on the normal side and an end on the other. Example with
        // plane z = 0, start z = 2 and end z = -1: direction z is 3 and fac = 2/3, so start minus
        // direction times 2/3 lands at z = 0.
        if (startPoint.Minus(planePoint).DotProduct(planeNormal) > GeoMath.Threshold &&
            endPoint.Minus(planePoint).DotProduct(planeNormal) < -GeoMath.Threshold)
        {
            // in the side of the plane normal. 
            XYZ direction = startPoint.Minus(endPoint);
            double fac = startPoint.Minus(planePoint).DotProduct(planeNormal)
                         / direction.DotProduct(planeNormal);
            XYZ rPt = startPoint.Subtract(direction.Multiply(fac));
            return rPt;
        }

        if (startPoint.Minus(planePoint).DotProduct(planeNormal) < -GeoMath.Threshold &&
            endPoint.Minus(planePoint).DotProduct(planeNormal) > GeoMath.Threshold)
        {
            XYZ direction = endPoint.Minus(startPoint);
            double fac = endPoint.Minus(planePoint).DotProduct(planeNormal)
                         / direction.DotProduct(planeNormal);
            XYZ pt = endPoint.Subtract(direction.Multiply(fac));
            return pt;
        }

        // If both endpoints are on the same side, or either one is within the threshold of the
        // plane, null is returned.
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Line Extend(this Line line, double length)
    {
        XYZ p0 = line.GetEndPoint(0);
        XYZ p1 = line.GetEndPoint(1);
        // length is a factor, not a distance. p0 (0,0,1), p1 (3,4,5) and length 2 give an end at
        // (6,8,1). The Z of p0 is kept, so the result is always horizontal.
        var p2 = new XYZ(p0.X + (p1.X - p0.X) * length, p0.Y + (p1.Y - p0.Y) * length, p0.Z);
        Line l = Line.CreateBound(p0, p2);
        return l;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static XYZ GetIntersectWithPlane(this Line line, Plane plane)
    {
        XYZ startPoint = line.GetEndPoint(0),
            endPoint = line.GetEndPoint(1),
            planeNormal = plane.Normal,
            planePoint = plane.Origin;

        if (startPoint.Minus(planePoint).DotProduct(planeNormal) > GeoMath.Threshold &&
            endPoint.Minus(planePoint).DotProduct(planeNormal) < -GeoMath.Threshold)
        {
            // in the side of the plane normal. 
            XYZ direction = startPoint.DirectionVector(endPoint);
            double fac = startPoint.Minus(planePoint).DotProduct(planeNormal)
                         / direction.DotProduct(planeNormal);
            XYZ pt = startPoint.Subtract(direction.Multiply(fac));
            return pt;
        }

        if (startPoint.Minus(planePoint).DotProduct(planeNormal) < -GeoMath.Threshold &&
            endPoint.Minus(planePoint).DotProduct(planeNormal) > GeoMath.Threshold)
        {
            XYZ direction = endPoint.DirectionVector(startPoint);
            double fac = endPoint.Minus(planePoint).DotProduct(planeNormal)
                         / direction.DotProduct(planeNormal);
            XYZ pt = endPoint.Subtract(direction.Multiply(fac));
            return pt;
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsEqual(this Line line1, Line line2)
    {
        // Lines count as equal only when Intersect reports Equal and both lines are bound.
        SetComparisonResult re1 = line1.Intersect(line2);
        if (re1.Equals(SetComparisonResult.Equal) && line1.IsBound && line2.IsBound)
            return true;
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Line ToZero(this Line line)
    {
        // An unbound line keeps the XY of its origin, and the XY of its direction is renormalized.
        if (!line.IsBound)
            return Line.CreateUnbound(new XYZ(line.Origin.X, line.Origin.Y, 0),
                new XYZ(line.Direction.X, line.Direction.Y, 0).Normalize());

        // A bound line is rebuilt between its endpoints dropped to Z = 0.
        XYZ p1 = line.GetEndPoint(0), p2 = line.GetEndPoint(1);
        XYZ v1 = new XYZ(p1.X, p1.Y, 0), v2 = new XYZ(p2.X, p2.Y, 0);

        return Line.CreateBound(v1, v2);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Line ToLevel(this Line line, double z)
    {
        // The endpoints keep their X and Y and are moved to height z, and the returned line is
        // bound.
        XYZ p1 = line.GetEndPoint(0), p2 = line.GetEndPoint(1);
        XYZ v1 = new XYZ(p1.X, p1.Y, z), v2 = new XYZ(p2.X, p2.Y, z);
        return Line.CreateBound(v1, v2);
    }
}
