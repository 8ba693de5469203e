using System.Collections.Generic;
using AutoSpotDimensionAddin.Algorithm;

namespace AutoSpotDimensionAddin.CurveUtility.IntersectionUtility
{
    /// <summary>
    /// The boxes of a set of curves in a spatial index. BVTTCollimation (bounding volume tree
    /// traversal) gives, for each curve, the others whose plan boxes overlap its own.
    /// </summary>
    internal class AabbTree
    {
        private readonly List<CurveData> datas;

        internal AabbTree(List<CurveData> inputDatas)
        {
            datas = inputDatas;
        }

        internal Dictionary<CurveData, List<CurveData>> BVTTCollimation()
        {
            Dictionary<CurveData, List<CurveData>> near = TreeSearchUtility.NearSearch(datas);
            Dictionary<CurveData, List<CurveData>> result = new Dictionary<CurveData, List<CurveData>>();
            foreach (KeyValuePair<CurveData, List<CurveData>> pair in near)
            {
                result.Add(pair.Key, pair.Value.FindAll(x => x.Aabb.Intersects(pair.Key.Aabb)));
            }
            return result;
        }
    }
}
