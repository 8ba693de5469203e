/*
 * Swaps X and Y and negates the new X, so (1,0,z) becomes (0,1,z) and (0,1,z) becomes (-1,0,z); Z
 * is left as it is.
 */
using Autodesk.Revit.DB;

namespace LorroVel.ClipFloor.ClipperTool
{
    /// <summary>
    /// 切割用的几何工具
    /// </summary>
    public static class ClipGeometryUtils
    {
        /// <summary>
        /// 在平面内把向量逆时针旋转90度，长度不变
        /// </summary>
        public static XYZ Rotate90(XYZ vector)
        {
            return new XYZ(-vector.Y, vector.X, vector.Z);
        }
    }
}
