using Autodesk.Revit.DB;
using LorroVel.ClipFloor;

namespace LorroFen.ClipWall.ClipWallTool
{
    public partial class ClipWallByDisAndNum
    {
        /// <summary>
        /// 按照距离和段数切割：距离（毫米）和段数来自输入对话框
        /// </summary>
        public ClipWallByDisAndNum(Wall wall, Line edge, DisAndNumInputeFrm frm) : base(wall)
        {
            startEdge = edge;
            thisFrom = frm;
            clipLength = frm.Length / 304.8;
            clipNumber = frm.Number;
        }
    }
}
