/*
 * Turns a point into flat coordinates on a plane set by an origin and two axes.
 */
using Autodesk.Revit.DB;

namespace BRIRODORRevit
{
    /// <summary>
    /// 相机投影
    /// </summary>
    public static class CameraHelper
    {
        /// <summary>
        /// 点投影到由原点、X向、Y向确定的平面上，返回平面坐标（X、Y，Z为0）加上偏移
        /// </summary>
        public static XYZ GetProjectionLocation(XYZ point, XYZ origin, XYZ xVec, XYZ yVec, XYZ offset)
        {
            XYZ vec = point - origin;
            // The axes are normalized, so point (3,4,5) with xVec (2,0,0), yVec (0,1,0), a zero
            // origin and a zero offset gives (3,4,0).
            return new XYZ(vec.DotProduct(xVec.Normalize()), vec.DotProduct(yVec.Normalize()), 0) + offset;
        }
    }
}
