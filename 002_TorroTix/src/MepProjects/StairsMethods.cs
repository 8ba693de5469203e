/*
 * Collects the positive-volume solids of a stairs element by walking its geometry exactly two
 * instance levels deep, using default geometry options.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System.Collections.Generic;

namespace MepProjects
{
    /// <summary>
    /// Stairs类扩展方法
    /// </summary>
    internal static class StairsMethods
    {
        /// <summary>
        /// 获取梯段Solid
        /// </summary>
        /// <param name="stairs"></param>
        /// <returns></returns>
        public static List<Solid> GetStairsRunSolids(this Stairs stairs)
        {
            List<Solid> result = new List<Solid>();
            Options o = new Options();
            // Default Options leave ComputeReferences off, unlike ElementMethds.GetSolids, so
            // references on these solids' faces are not computed.
            GeometryElement ge = stairs.get_Geometry(o);
            if (ge != null)
            {
                foreach (GeometryObject go in ge)
                {
                    // Only solids inside an instance that is itself nested in a top-level instance
                    // are collected. Solids at the top level, or directly inside the first
                    // instance, are skipped.
                    GeometryInstance gi = go as GeometryInstance;
                    if (gi != null)
                    {
                        GeometryElement gel = gi.GetInstanceGeometry();
                        if (gel != null)
                        {
                            foreach (GeometryObject go1 in gel)
                            {
                                GeometryInstance gi1 = go1 as GeometryInstance;
                                if (gi1 != null)
                                {
                                    GeometryElement gel1 = gi1.GetInstanceGeometry();
                                    foreach (GeometryObject go2 in gel1)
                                    {
                                        Solid s = go2 as Solid;
                                        if (s != null)
                                        {
                                            if (s.Volume > 0.0)
                                            {
                                                result.Add(s);
                                            }
                                        }
                                    }
                                }
                            }


                        }
                    }
                }

            }
            // An element without geometry yields an empty list.
            return result;
        }
    }
}
