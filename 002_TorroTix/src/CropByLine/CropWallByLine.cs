using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CropByLine
{
    /// <summary>
    /// getDistance measures from wallPt0, so wallPt0 must be assigned before it is called. Results
    /// are never negative and depend on which end is the start.
    /// </summary>
    public class CropWallByLine
    {
        private Document doc;
        /// <summary>
        /// 需要裁剪的墙
        /// </summary>
        private Wall cropWall;
        /// <summary>
        /// 用于裁剪的线
        /// </summary>
        private IList<Line> selectLines;
        /// <summary>
        /// 修改标高后的线
        /// </summary>
        private IList<Curve> modifyLines;
        /// <summary>
        /// 墙线的Location线的起点
        /// </summary>
        private XYZ wallPt0;
        /// <summary>
        /// 墙线的Location线的终点
        /// </summary>
        private XYZ wallPt1;

        /// <summary>
        /// 求几何点到墙线起点的距离
        /// </summary>
        /// <param name="ao">求距离的几何点</param>
        /// <returns></returns>
        private double getDistance(XYZ ao) => ao.DistanceTo(wallPt0);

    }
}
