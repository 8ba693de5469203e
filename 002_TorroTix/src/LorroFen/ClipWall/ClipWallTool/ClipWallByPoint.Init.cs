using Autodesk.Revit.DB;

namespace LorroFen.ClipWall.ClipWallTool
{
    public partial class ClipWallByPoint
    {
        /// <summary>
        /// 按点切割
        /// </summary>
        public ClipWallByPoint(Wall wall, XYZ point) : base(wall)
        {
            clipPoint = point;
        }
    }
}
