using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CalreRen.GEO
{
    /// <summary>
    /// 按平面（XY）坐标判断点序
    /// </summary>
    public static class OrderByXY
    {
        /// <summary>
        /// 点序在 XY 平面上是否为顺时针（有向面积为负）
        /// </summary>
        public static bool IsClockwise(List<XYZ> points)
        {
            double area = 0;
            for (int i = 0; i < points.Count; i++)
            {
                XYZ a = points[i], b = points[(i + 1) % points.Count];
                area += a.X * b.Y - b.X * a.Y;
            }
            return area < 0;
        }
    }
}
