using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace ModelingTools
{
    /// <summary>
    /// 线端点扩展方法
    /// </summary>
    internal static class CurveEndMethods
    {
        /// <summary>The start and the end point of the line.</summary>
        public static IEnumerable<XYZ> GetEndPoints(this Line line)
        {
            return new List<XYZ> { line.GetEndPoint(0), line.GetEndPoint(1) };
        }
    }
}
