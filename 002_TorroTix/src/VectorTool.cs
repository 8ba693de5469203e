/*
 * Vector helpers for Revit geometry. One maps a ray direction and rotation sense to a starting
 * angle; the other picks a unit direction from a reference point toward an arc end and orients it.
 * GetVectorStartAngleForForm depends only on the signs of the direction's components.
 * CalculateArcTangetOutsideVector builds temporary bound lines from pt to the arc's two end
 * points.
 */
using System;
using Autodesk.Revit.DB;
using BRIRODOR.DataDAC;

public class VectorTool
{
    /// <summary>
    /// 根据射线的方向和齿边旋转方向，计算射线的起始角度
    /// </summary>
    /// <param name="rayDirection"></param>
    /// <param name="positiveRotate"></param>
    /// <returns></returns>
    public static double GetVectorStartAngleForForm(XYZ rayDirection, PositiveAngle positiveRotate, double startAngle)
    {
        // 90 is kept when positiveRotate is neither ClockWise nor Counterclockwise. The sign tests
        // use >= and <=, so a zero component matches the first branch that allows it, and the zero
        // vector takes the all-positive branch.
        double result = 90;
        if (rayDirection.X >= 0 && rayDirection.Y >= 0 && rayDirection.Z >= 0)
        {
            switch (positiveRotate)
            {
                case PositiveAngle.ClockWise:
                    // Direction (1,1,1) with startAngle 30 gives -60 for ClockWise and 120 for
                    // Counterclockwise.
                    result = -(90 - startAngle);
                    break;
                case PositiveAngle.Counterclockwise:
                    result = 90 + startAngle;
                    break;
                default:
                    break;
            }
        }
        else if (rayDirection.X >= 0 && rayDirection.Y >= 0 && rayDirection.Z <= 0)
        {
            switch (positiveRotate)
            {
                case PositiveAngle.ClockWise:
                    result = 90 + startAngle;
                    break;
                case PositiveAngle.Counterclockwise:
                    result = -(90 - startAngle);
                    break;
                default:
                    break;
            }
        }
        else if (rayDirection.X >= 0 && rayDirection.Y <= 0 && rayDirection.Z >= 0)
        {
            switch (positiveRotate)
            {
                case PositiveAngle.ClockWise:
                    result = 90 - startAngle;
                    break;
                case PositiveAngle.Counterclockwise:
                    result = -(90 + startAngle);
                    break;
                default:
                    break;
            }
        }
        else if (rayDirection.X >= 0 && rayDirection.Y <= 0 && rayDirection.Z <= 0)
        {
            switch (positiveRotate)
            {
                case PositiveAngle.ClockWise:
                    result = -(90 + startAngle);
                    break;
                case PositiveAngle.Counterclockwise:
                    result = 90 - startAngle;
                    break;
                default:
                    break;
            }
        }
        else if (rayDirection.X <= 0 && rayDirection.Y >= 0 && rayDirection.Z >= 0)
        {
            switch (positiveRotate)
            {
                case PositiveAngle.ClockWise:
                    result = 270 - startAngle;
                    break;
                case PositiveAngle.Counterclockwise:
                    result = (90 + startAngle);
                    break;
                default:
                    break;
            }
        }
        else if (rayDirection.X <= 0 && rayDirection.Y >= 0 && rayDirection.Z <= 0)
        {
            switch (positiveRotate)
            {
                case PositiveAngle.ClockWise:
                    result = 90 + startAngle;
                    break;
                case PositiveAngle.Counterclockwise:
                    result = 270 - startAngle;
                    break;
                default:
                    break;
            }
        }
        else if (rayDirection.X <= 0 && rayDirection.Y <= 0 && rayDirection.Z >= 0)
        {
            switch (positiveRotate)
            {
                case PositiveAngle.ClockWise:
                    result = 270 + startAngle;
                    break;
                case PositiveAngle.Counterclockwise:
                    result = 90 - startAngle;
                    break;
                default:
                    break;
            }
        }
        else if (rayDirection.X <= 0 && rayDirection.Y <= 0 && rayDirection.Z <= 0)
        {
            switch (positiveRotate)
            {
                case PositiveAngle.ClockWise:
                    result = 90 - startAngle;
                    break;
                case PositiveAngle.Counterclockwise:
                    result = 270 + startAngle;
                    break;
                default:
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// 提取线与弧中最近的那个成员的单位向量
    /// </summary>
    /// <param name="vector">直线的切线</param>
    /// <param name="arc">弧线</param>
    /// <param name="pt">用于判断要用哪个端点处的切线的参考点</param>
    /// <returns></returns>
    public static XYZ CalculateArcTangetOutsideVector(XYZ vector, Arc arc, XYZ pt)
    {
        // The arc is sampled at its two end points. pt must lie apart from both samples, or
        // Line.CreateBound cannot build the lines.
        XYZ start = arc.GetEndPoint(0);
        XYZ end = arc.GetEndPoint(1);

        // With vector (1,0,0), pt at the origin, start (5,0,0) and end (0,5,0), the start angle is
        // 0 and the end angle is pi/2, so the start direction (1,0,0) is chosen.
        XYZ dirStart = start - pt;
        Line lineStart = Line.CreateBound(pt, start);

        XYZ dirEnd = end - pt;
        Line lineEnd = Line.CreateBound(pt, end);

        XYZ result = null;
        bool isParallel = false;
        bool isOutside = false;
        // 比较方向
        double angleStart = dirStart.AngleTo(vector);
        double angleEnd = dirEnd.AngleTo(vector);

        // AngleTo lies between 0 and pi, so the end whose direction from pt is closer to vector is
        // chosen. A tie goes to the end point.
        if (angleStart < angleEnd)
        {
            result = lineStart.Direction;
            // Direction is a unit vector, so this matches only when vector is also unit length and
            // points the same way.
            isParallel = lineStart.Direction.IsAlmostEqualTo(vector);
            // Disjoint means the bound line from pt to that end point shares no point with the
            // arc. Any other intersection result leads to negation below.
            isOutside = lineStart.Intersect(arc, out IntersectionResultArray intersectionResultArray) == SetComparisonResult.Disjoint;
        }
        else
        {
            result = lineEnd.Direction;
            isParallel = lineEnd.Direction.IsAlmostEqualTo(vector);
            isOutside = lineEnd.Intersect(arc, out IntersectionResultArray intersectionResultArray) == SetComparisonResult.Disjoint;
        }

        // 判断平行
        if (isParallel)
        {
            // A parallel result is returned unchanged, without consulting the outside test.
            return result;
        }
        else
        {
            // 判断切线是否在外
            if (isOutside)
            {
                return result;
            }
            else
            {
                // When the result is neither parallel nor disjoint, the direction is reversed, so
                // it points from the end point back toward pt.
                result = result.Negate();
            }
        }

        return result;

    }
}
