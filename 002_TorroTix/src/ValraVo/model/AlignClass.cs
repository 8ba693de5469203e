/*
 * Holds the single shared alignment request that the dialog fills and the external event reads. It
 * covers the elements, the alignment type, the door/window and ceiling-text flags, the anchor
 * points and the per-element vectors. GetAlignClass builds an Align over these same lists. Clear
 * swaps in a fresh instance, so any reference taken from GetStatus before Clear still sees the old
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ValraVo
{
    /// <summary>
    /// 对齐的状态：要对齐的元件、对齐方式、锚点与移动向量；外部事件执行时读取，执行后清空
    /// </summary>
    public class AlignClass
    {
        /// <summary>
        /// This is the shared instance; GetStatus returns whatever the last Clear put here.
        /// </summary>
        private static AlignClass status = new AlignClass();

        public static AlignClass GetStatus()
        {
            return status;
        }

        /// <summary>
        /// 要对齐的元件
        /// </summary>
        public List<ElementId> elementids = new List<ElementId>();

        public AlignType alignType;

        /// <summary>
        /// 门窗：移动门窗时先取其内嵌族
        /// </summary>
        public bool isDoorWindow;

        /// <summary>
        /// 中线优先
        /// </summary>
        public bool isChildFirst;

        /// <summary>
        /// 天花板（楼板）文字
        /// </summary>
        public bool isFloorCeilText;

        /// <summary>
        /// 已对齐：不再选择移动的元件
        /// </summary>
        public bool isAligned;

        /// <summary>
        /// 移动元件的原始（主体）id
        /// </summary>
        public ElementId originalId;

        /// <summary>
        /// 锚点：[0]为移动元件上的点，[1]为对齐的目标点
        /// </summary>
        public List<XYZ> MovePoints = new List<XYZ>();

        /// <summary>
        /// 按距离对齐时逐个移动的元件及其移动向量
        /// </summary>
        public List<ElementId> moveElementIds = new List<ElementId>();

        /// <summary>
        /// Runs parallel to moveElementIds: the vector at each index belongs to the element at the
        /// same index.
        /// </summary>
        public List<XYZ> MoveVectors = new List<XYZ>();

        /// <summary>
        /// 对话框的标题
        /// </summary>
        public string indentity;

        /// <summary>
        /// 对这些元件执行移动的对齐类
        /// </summary>
        public Align GetAlignClass()
        {
            // Hands over the lists themselves, so the Align sees later changes to this state. It
            // uses the static UIData.Document, which has to be set before this call.
            return new Align(UIData.Document, elementids, MovePoints, moveElementIds, MoveVectors);
        }

        /// <summary>
        /// 删除提取的参数：门窗与天花板文字的设置只用一次
        /// </summary>
        public void DeleteParameters()
        {
            isDoorWindow = false;
            isChildFirst = false;
            isFloorCeilText = false;
        }

        /// <summary>
        /// Replaces the shared instance instead of resetting this one. This object keeps its
        /// values, and only later GetStatus calls see the empty state.
        /// </summary>
        public void Clear()
        {
            status = new AlignClass();
        }

        /// <summary>
        /// 视图窗口左上角的模型坐标
        /// </summary>
        public static XYZ UiViewRectangleTopLeft(UIView uiView)
        {
            IList<XYZ> corners = uiView.GetZoomCorners();
            // The zoom corners are two opposite corners of the view. Taking the minimum X and the
            // maximum Y gives the top-left whatever order they come in, with Z set to 0.
            return new XYZ(corners.Min(p => p.X), corners.Max(p => p.Y), 0);
        }
    }
}
