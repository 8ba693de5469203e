using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace MepProjects
{
    /// <summary>
    /// 点扩展方法
    /// </summary>
    public static class PointMethods
    {
        /// <summary>
        /// 两管线最近点: for each line, the point of it nearest the other line (where they cross,
        /// seen along their common normal). Parallel lines give their start points.
        /// </summary>
        public static Dictionary<Line, List<XYZ>> IntersectionTwoMEPs(Line line1, Line line2)
        {
            XYZ p1 = line1.GetEndPoint(0), d1 = line1.GetEndPoint(1) - p1;
            XYZ p2 = line2.GetEndPoint(0), d2 = line2.GetEndPoint(1) - p2;
            XYZ r = p1 - p2;
            double a = d1.DotProduct(d1), b = d1.DotProduct(d2), c = d2.DotProduct(d2);
            double d = d1.DotProduct(r), e = d2.DotProduct(r);
            double den = a * c - b * b;
            double s = 0, t = 0;
            if (den > 1e-12)
            {
                s = (b * e - c * d) / den;
                t = (a * e - b * d) / den;
            }
            return new Dictionary<Line, List<XYZ>>
            {
                { line1, new List<XYZ> { p1 + d1 * s } },
                { line2, new List<XYZ> { p2 + d2 * t } }
            };
        }

        /// <summary>Near in the sense of ModelingTools' IsNearTo, to the given decimals.</summary>
        public static bool IsNearTo(this XYZ p1, XYZ p2, int flag)
        {
            return ModelingTools.PointMethods.IsNearTo(p1, p2, flag);
        }

        /// <summary>Near to the decimals that the values' size gives.</summary>
        public static bool IsNearTo(this XYZ p1, XYZ p2)
        {
            return ModelingTools.PointMethods.IsNearTo(p1, p2, 0);
        }

        /// <summary>The distance between the points.</summary>
        public static double Distance(this XYZ p1, XYZ p2)
        {
            return p1.DistanceTo(p2);
        }
    }
}
