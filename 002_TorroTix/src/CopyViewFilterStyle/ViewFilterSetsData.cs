using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace CopyViewFilterStyle
{
    /// <summary>
    /// 复制的过滤器样式。静态保存，命令再次打开时仍可粘贴到当前视图。
    /// </summary>
    public static class ViewFilterSetsData
    {
        /// <summary>
        /// 复制的过滤器样式，为空时下一次执行为复制
        /// </summary>
        public static List<BrirodorFilter> SetBrirodorFilters { get; set; } = new List<BrirodorFilter>();
        /// <summary>
        /// 复制的过滤器透明度
        /// </summary>
        public static Dictionary<ElementId, int> SetTransparencyState { get; set; } = new Dictionary<ElementId, int>();
        /// <summary>
        /// 复制的过滤器是否显示
        /// </summary>
        public static Dictionary<ElementId, bool> SetDeleteFilter { get; set; } = new Dictionary<ElementId, bool>();
        /// <summary>
        /// 复制的颜色
        /// </summary>
        public static Color SetGraphicSettings { get; set; }
        /// <summary>
        /// 修改参数的元素
        /// </summary>
        public static List<ElementId> SetElementId { get; set; } = new List<ElementId>();
        /// <summary>
        /// 复制来源视图名称
        /// </summary>
        public static string SetView { get; set; }
    }
}
