/*
 * Carries the dialog's input to the external event. The application and document are static and
 * are set when the command starts, and the distances are entered in millimetres. alignType reads
 * and writes the shared AlignClass state instead of a field of its own.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ValraVo
{
    /// <summary>
    /// 窗体与外部事件之间传递的数据：窗体按下按钮时写入对齐方式与距离，再请求外部事件
    /// </summary>
    public class UIData
    {
        /// <summary>
        /// 命令启动时的Revit应用程序与文档
        /// </summary>
        public static UIApplication App { get; set; }

        public static Document Document { get; set; }

        public UIApplication UiApp { get; set; }

        /// <summary>
        /// 是否选择移动的元件
        /// </summary>
        public bool IsSelectElement { get; set; }

        /// <summary>
        /// 对齐方式，同时交给外部事件读取的对齐状态
        /// </summary>
        public AlignType alignType
        {
            // There is no backing field, so every UIData instance shares this value through
            // AlignClass.GetStatus. After a Clear it reads the enum default, Up.
            get { return AlignClass.GetStatus().alignType; }
            set { AlignClass.GetStatus().alignType = value; }
        }

        /// <summary>
        /// 对齐偏移距离（毫米）
        /// </summary>
        public double AlignOffsetDistance { get; set; }

        /// <summary>
        /// 平均间距（毫米）
        /// </summary>
        public double EvenDistance { get; set; }

        public ExternalEvent ExternalEvent { get; set; }
    }
}
