using Autodesk.Revit.DB;

namespace LorroFen.ClipWall.ClipWallTool
{
    public static class WallExtensionUtils
    {
        /// <summary>
        /// 顶部延伸：顶部约束为标高时墙约束到该标高，否则墙的无连接高度取给定的高度
        /// </summary>
        public static void AddTopExtension(Wall wall, Document doc, Element top, double height)
        {
            if (top is Level)
            {
                wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(top.Id);
            }
            else
            {
                wall.LookupParameter("无连接高度").Set(height);
            }
        }
    }
}
