/*
 * Decides whether two walls run side by side, with straight location lines that are parallel or
 * opposite in direction.
 */
using Autodesk.Revit.DB;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// Wall类扩展方法
    /// </summary>
    internal static class WallMethod
    {
        /// <summary>
        /// 判断两个墙是否靠近
        /// </summary>
        /// <param name="wall1"></param>
        /// <param name="wall2"></param>
        /// <returns></returns>
        public static bool isCloseTo(this Wall wall1,Wall wall2)
        {
   
            LocationCurve lc = wall1.Location as LocationCurve;
            LocationCurve lc1 =wall2.Location as LocationCurve;
            Line l0 = lc.Curve as Line;
            Line l1 = lc1.Curve as Line;
            // Walls whose location is not a straight line give false.
            if (l0 == null || l1 == null)
                return false;
            if(l0.Direction.IsAlmostEqualTo(l1.Direction)|| l0.Direction.IsAlmostEqualTo(-l1.Direction))
            {
                // Tessellating a line gives its two endpoints, so after Skip(1) only wall1's end
                // point is tested. It must lie within 0.643 of wall2's bounded location line.
                foreach (XYZ item in l0.Tessellate().Skip(1))
                {
                    if (l1.Distance(item)>0.643)
                        return false;

                }

                return true;

            }else
            {
                return false; 
            }
        }
    }
}
