/*
 * Shortens a wall's location line so it ends at the cut line nearest its start point. The cut
 * lines are flattened to the wall's start height and intersected with the location curve, and the
 * closest hit becomes the new end. The start stays fixed, and the new location is always a
 * straight line.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CropByLine
{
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

        public CropWallByLine(Document idoc, Element elem, IList<Line> iselectLines)
        {
            doc = idoc;
            cropWall = elem as Wall;
            selectLines = iselectLines;
        }

        /// <summary>
        /// 把剪切线移到墙线的标高，再把墙线从起点裁到最近的交点；没有交点时墙不变
        /// </summary>
        public void executeCrop()
        {
            LocationCurve location = cropWall.Location as LocationCurve;
            wallPt0 = location.Curve.GetEndPoint(0);
            wallPt1 = location.Curve.GetEndPoint(1);

            modifyLines = new List<Curve>();
            foreach (Line l in selectLines)
            {
                // Curve.Intersect works in 3D, so each cut line is moved to the wall's start Z so
                // that it can meet the wall line.
                modifyLines.Add(Line.CreateBound(new XYZ(l.GetEndPoint(0).X, l.GetEndPoint(0).Y, wallPt0.Z),
                    new XYZ(l.GetEndPoint(1).X, l.GetEndPoint(1).Y, wallPt0.Z)));
            }

            List<XYZ> allIntersectPts = new List<XYZ>();
            foreach (Curve line in modifyLines)
            {
                IntersectionResultArray results;
                // Only Overlap means the curves cross at points; disjoint or collinear results add
                // nothing.
                if (location.Curve.Intersect(line, out results) == SetComparisonResult.Overlap && results != null)
                {
                    foreach (IntersectionResult ir in results)
                        allIntersectPts.Add(ir.XYZPoint);
                }
            }
            // Example: a wall from (0,0) to (10,0) cut at x=3 and x=7 ends at (3,0). With no hits,
            // FirstOrDefault gives null and the wall is unchanged.
            XYZ cropPt = allIntersectPts.OrderBy(getDistance).FirstOrDefault();
            if (cropPt != null)
                location.Curve = Line.CreateBound(wallPt0, cropPt);
        }

        /// <summary>
        /// 求几何点到墙线起点的距离
        /// </summary>
        /// <param name="ao">求距离的几何点</param>
        /// <returns></returns>
        private double getDistance(XYZ ao) => ao.DistanceTo(wallPt0);

    }
}
