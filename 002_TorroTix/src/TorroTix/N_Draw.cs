/*
 * Collects the start points of the lines in a DWG import, filtered by layer and, if asked, with
 * coincident points merged.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TorroTix
{
    /// <summary>
    /// 从 Cad 图纸读取管支吊架的坐标点。
    /// </summary>
    public class N_Draw
    {
        /// <summary>
        /// 图层 layerName 上每条直线的起点（layerName 为空时取全部图层）；bDistinct 为 true 时重合的点只取一个。
        /// </summary>
        public List<XYZ> GetPipeFireStartPoint(ImportInstance dwgInst, string layerName, bool bDistinct)
        {
            DirectShapeGeometryUtil util = DirectShapeGeometryUtil.CreateNew(dwgInst, null);
            List<XYZ> pts = new List<XYZ>();
            foreach (Line line in util.GetIncludedCurve())
            {
                if (!string.IsNullOrEmpty(layerName) && util.GetCADLayerName(line) != layerName)
                    continue;
                XYZ pt = line.GetEndPoint(0);
                // Each new point is compared with every kept point using Revit's tolerance, so the
                // cost grows with the square of the point count.
                if (bDistinct && pts.Exists(p => p.IsAlmostEqualTo(pt)))
                    continue;
                pts.Add(pt);
            }
            return pts;
        }
    }
}
