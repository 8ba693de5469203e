using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ClipperLib;

namespace CalreRen.GEO
{
    /// <summary>
    /// Clipper 的辅助方法：坐标按毫米取整后交给 Clipper
    /// </summary>
    public static class ClipperUtil
    {
        /// <summary>
        /// 去掉浮点误差：保留 4 位小数
        /// </summary>
        public static double Round(double value)
        {
            // Example: 1.234567 becomes 1.2346.
            return Math.Round(value, 4);
        }

        /// <summary>
        /// 把各轮廓按 offset（毫米）外扩并合并，重叠的轮廓合成一个；Z 取第一个点的 Z
        /// </summary>
        public static IEnumerable<List<XYZ>> GetClipPoints(int offset, JoinType joinType, List<List<XYZ>> profiles)
        {
            var solution = new List<List<IntPoint>>();
            // Empty input gives no outlines, because Z is taken from the first point of the first
            // profile.
            if (profiles.Count == 0 || profiles[0].Count == 0)
                return new List<List<XYZ>>();
            double z = profiles[0][0].Z;
            var clipperOffset = new ClipperOffset();
            clipperOffset.AddPaths(profiles.Select(p => p.Select(pt => new IntPoint(pt.X.ConvertFeetToInt(), pt.Y.ConvertFeetToInt())).ToList()).ToList(), joinType, EndType.etClosedPolygon);
            // A positive offset grows the outlines and a negative one shrinks them; overlapping
            // results come back merged.
            clipperOffset.Execute(ref solution, offset);
            // 304.8 millimetres per foot, so 609.6 becomes 2 feet; every output point gets the
            // single Z.
            return solution.Select(p => p.Select(pt => new XYZ(pt.X / 304.8, pt.Y / 304.8, z)).ToList()).ToList();
        }
    }
}
