using Autodesk.Revit.DB;

namespace CalreRen.GEO
{
    /// <summary>
    /// 平面与坐标变换
    /// </summary>
    public static class BoundsInfoDictData
    {
        /// <summary>
        /// 以平面的原点和 X、Y、法向为基的变换：把平面坐标变到模型坐标
        /// </summary>
        public static Transform CreateTransform(Plane plane)
        {
            Transform transform = Transform.Identity;
            transform.Origin = plane.Origin;
            transform.BasisX = plane.XVec;
            transform.BasisY = plane.YVec;
            // Maps plane coordinates to model coordinates; use the inverse of this transform to go
            // from model to plane.
            transform.BasisZ = plane.Normal;
            return transform;
        }
    }
}
