using Autodesk.Revit.DB;
using LorroVel.ClipFloor;

namespace LorroFen.ClipWall.ClipWallTool
{
    public partial class ClipWallByNumber
    {
        /// <summary>
        /// 按照段数等分切割：段数来自输入段数对话框
        /// </summary>
        public ClipWallByNumber(Wall wall, NumInputeFrm frm) : base(wall)
        {
            thisFrom = frm;
            clipNum = frm.ClipNum;
        }
    }
}
