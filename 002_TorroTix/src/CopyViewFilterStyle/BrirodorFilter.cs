/*
 * Holds the display state of one view filter in one view: visibility, transparency, projection
 * line colour, surface pattern colours, and surface pattern ids and names. The command builds one
 * per filter while scanning views. CopyFilterTool shows these objects in the list view.
 * CopyViewFilterExecute writes them back to a view through OverrideGraphicSettings. The pattern
 * names are not constructor arguments, so callers set BackPattrnName and ForePattrnName
 * afterwards; otherwise those names stay null.
 */
using Autodesk.Revit.DB;

namespace CopyViewFilterStyle
{
    //过滤器信息
    public class BrirodorFilter
    {
        /// <summary>
        /// Stores every argument as given, with no checks. elem is the filter element, whose Name
        /// identifies list rows and tree entries, and filterId is the id used with the View filter
        /// calls.
        /// </summary>
        public BrirodorFilter(View view, Element elem, bool isShow, ElementId filterId, int transparency
        , Color color, Color backColor, Color foreColor, ElementId fillPattrnId
        , ElementId fillBackGroundPattrnId, ElementId fillForeGroundPattrnId)
        {
            this.FilterView = view;
            this.GetFilter = elem;
            this.IsShow = isShow;
            this.FilterId = filterId;
            this.Transparency = transparency;
            this.Color = color;
            this.BackColor = backColor;
            this.ForeColor = foreColor;
            // The command passes the foreground pattern id both here and to
            // FillForeGroundPattrnId. So FillPattrnId and FillForeGroundPattrnId start out equal,
            // and only FillBackGroundPattrnId holds the background id.
            this.FillPattrnId = fillPattrnId;
            this.FillForeGroundPattrnId = fillForeGroundPattrnId;
            this.FillBackGroundPattrnId = fillBackGroundPattrnId;
        }

        /// <summary>
        /// 过滤器视图
        /// </summary>
        public View FilterView { get; set; }
        /// <summary>
        /// 获取过滤器
        /// </summary>
        public Element GetFilter { get; set; }
        /// <summary>
        /// 过滤器是否显示
        /// </summary>
        public bool IsShow { get; set; }
        /// <summary>
        /// 过滤器的ID
        /// </summary>
        public ElementId FilterId { get; set; }
        /// <summary>
        /// 过滤器透明度
        /// </summary>
        public int Transparency { get; set; }

        /// <summary>
        /// 过滤器前景填充Id
        /// </summary>
        public ElementId FillPattrnId { get; set; }
        /// <summary>
        /// 过滤器背景景填充Id
        /// </summary>
        public ElementId FillBackGroundPattrnId { get; set; }
        /// <summary>
        /// 过滤器背景填充名称
        /// </summary>
        public string BackPattrnName { get; set; }
        /// <summary>
        /// 过滤器前景景填充Id
        /// </summary>
        public ElementId FillForeGroundPattrnId { get; set; }
        /// <summary>
        /// 过滤器前景填充名称
        /// </summary>
        public string ForePattrnName { get; set; }

        /// <summary>
        /// 过滤器线颜色
        /// </summary>
        public Color Color { get; set; }
        /// <summary>
        /// 过滤器背景填充颜色
        /// </summary>
        public Color BackColor { get; set; }

        /// <summary>
        /// 过滤器前景填充颜色
        /// </summary>
        public Color ForeColor { get; set; }

        /// <summary>
        /// 过滤器是否修改
        /// </summary>
        public bool IsUpdata { get; set; } = false;
    }
}
