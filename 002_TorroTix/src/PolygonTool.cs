/*
 * Planar geometry helpers over Revit points and edge loops: a ray-crossing test for a point in a
 * polygon, a shoelace area, and an orientation test that also reports the largest coordinates. The
 * edge-based methods tessellate edges into one point list in edge order. They then apply the
 * shoelace sum over X and Y, ignoring Z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

public class PolygonTool
{
    /// <summary>
    /// 判断一个点，是否在闭合平面内
    /// </summary>
    /// <param name="p">点</param>
    /// <param name="ptPolygon">闭合的平面</param>
    /// <param name="nCount">几何平面是由多少条边组成的</param>
    /// <returns></returns>
    public static bool IsPtInPolygon(XYZ p, List<XYZ> ptPolygon, int nCount)
    {
        // 异常处理
        if ((null == ptPolygon) || (2 > nCount) || double.IsNaN(p.X) || double.IsNaN(p.Y) || double.IsNaN(p.Z))
        {
            // Rejects a null list, fewer than two vertices or a NaN coordinate. nCount, not the
            // list length, sets how many vertices are read.
            return false;
        }

        int nCross = 0;  // 这个值是记录边框平面和X轴的交点个数
        int i, j = 0; // i是从0开始计数，表示ptPolygon平面的第几个点；j是从nCount - 1开始计数
        XYZ p1, p2;

        // j trails i by one vertex, so the first edge joins the last vertex to the first, which
        // closes the polygon.
        j = nCount - 1;
        for (i = 0; i < nCount; ++i)
        {
            p1 = ptPolygon[i];
            p2 = ptPolygon[j];

            // 点需要在线段所在的平面上
            bool bIsBetweenZ = (p.Z - p1.Z) * (p.Z - p2.Z) <= 0;
            // 点在线段的X方向投影内
            bool bIsBetweenX = (p.X - p1.X) * (p.X - p2.X) <= 0;
            bool bIsBetweenY = (p.Y - p1.Y) * (p.Y - p2.Y) <= 0;

            // 当前点在线段所在的平面上，那么只需要算该点是否在线段的外接矩形内就可以判断出来了
            if (Math.Abs(p1.Y - p2.Y) < 0.00001)
            {
                if ((Math.Abs(p1.Y - p.Y) < 0.00001) && bIsBetweenZ && bIsBetweenX)
                {
                    return true;
                }
            }

            // 点在线段的Y方向投影内（射线方向与线段平行的情况已经在上面计算完毕）
            if (bIsBetweenY)
            {
                // 根据边框线段的两个点，算出来这个线段的平面方程
                double x = (p.Y - p1.Y) * (p1.X - p2.X) / (p1.Y - p2.Y) + p1.X;
                // 如果在闭合曲线内，从p射线，经过X轴，会有交点（p在外面），或者经过两次X轴（p在内部）
                if (Math.Abs(x - p.X) < 0.00001)
                {// 点p在线上
                    return true;
                }
                else if (x > p.X && ((p1.Y > p.Y) != (p2.Y > p.Y)))
                {// 射线向x轴正方向，x表示边框线段和X轴正半轴的交点
                    ++nCross;
                }

            }

            j = i;
        }

        return ((nCross % 2) == 1);  // 边框和X轴的交点个数只要是奇数，就会做为交汇存在
    }

    public static double GetEdgeLoopArea(EdgeArray edgeArray)
    {

        List<XYZ> list = new List<XYZ>();
        int num = edgeArray.Size;
        bool insertStartPoint = true;
        foreach (Edge edge in edgeArray)
        {
            // The first tessellated point of each edge is always kept. Later points closer than
            // DefaultMinEdgeDistance to the last kept point are dropped.
            foreach (XYZ item in edge.Tessellate())
            {
                if (insertStartPoint)
                {
                    list.Add(item);
                    insertStartPoint = false;
                }
                else if (!insertStartPoint && item.DistanceTo(list[list.Count - 1]) > InternalConstants.DefaultMinEdgeDistance)
                {
                    list.Add(item);
                }
            }

            insertStartPoint = true;
        }

        return PolygonArea(list, list.Count);
    }

    public static double PolygonArea(List<XYZ> polygon, int N)
    {
        double num = 0.0;
        for (int i = 0; i < N; i++)
        {
            XYZ xYZ = polygon[i];
            XYZ xYZ2 = polygon[(i + 1) % N];
            // Shoelace sum: the unit square (0,0),(1,0),(1,1),(0,1) adds 0, 1, 1 and 0, which
            // gives 2, halved to an area of 1. N must not exceed the list length.
            num += xYZ.X * xYZ2.Y - xYZ2.X * xYZ.Y;
        }

        return Math.Abs(num * 0.5);
    }


    /// <summary>IsPolygonClockWise.

    /// 必须是正视着Y轴正方向看，所有平面图才能是顺时针

    /// </summary>

    /// <param name="edgeArray">polygon.</param>

    /// <returns>Is polygon clock wise.</returns>

    public static bool IsPolygonClockWise(EdgeArray edgeArray, out double length, out double height)

    {

        // 如果边数小于3

        if (edgeArray.Size < 3)

        {

            length = double.MaxValue;

            height = double.MaxValue;

            // Fewer than three edges are reported as clockwise, with both outputs at
            // double.MaxValue.
            return true;

        }

        List<XYZ> list = new List<XYZ>();

        int num = edgeArray.Size;

        bool insertStartPoint = true;

        foreach (object edge in edgeArray)

        {

            foreach (XYZ item2 in (edge as Edge).Tessellate())

            {

                // Null points are skipped, and only exactly repeated points are dropped here,
                // unlike the distance threshold used in GetEdgeLoopArea.
                if (item2 == null)

                {

                    continue;

                }

                if (insertStartPoint)

                {

                    list.Add(item2);

                    insertStartPoint = false;

                }

                else

                {

                    // 两个点的距离大于零

                    if ((!insertStartPoint) && item2.DistanceTo(list.Last()) > 0)

                    {

                        list.Add(item2);

                    }

                }

            }

            insertStartPoint = true;

        }

        double num2 = 0.0;

        int count = list.Count;

        for (int i = 0; i < count; i++)

        {

            XYZ xYZ = list[i];

            XYZ xYZ2 = list[(i + 1) % count];

            num2 += xYZ.X * xYZ2.Y - xYZ2.X * xYZ.Y;

        }

        // length and height become the largest X and largest Y among the points, not extents. An
        // empty point list leaves them at double.MinValue.
        length = double.MinValue;

        height = double.MinValue;

        foreach (var item2 in list)

        {

            if (item2.X > length)

            {

                length = item2.X;

            }

            if (item2.Y > height)

            {

                height = item2.Y;

            }

        }

        // A non-negative signed sum returns true. The square (0,0),(1,0),(1,1),(0,1) sums to 2, so
        // it returns true.
        return num2 >= 0;

    }

}
