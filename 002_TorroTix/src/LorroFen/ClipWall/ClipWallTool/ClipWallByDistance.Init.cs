using Autodesk.Revit.DB;
using LorroVel.ClipFloor;

namespace LorroFen.ClipWall.ClipWallTool
{
    public partial class ClipWallByDistance
    {
        /// <summary>
        /// 按照距离切割：距离来自输入距离对话框（毫米）
        /// </summary>
        public ClipWallByDistance(Wall wall, Line edge, DisInputeFrm frm) : base(wall)
        {
            startEdge = edge;
            thisFrom = frm;
            clipLength = frm.ClipLength / 304.8;
        }
    }
}
