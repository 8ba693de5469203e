using Autodesk.Revit.DB;

namespace ClashDetection
{
    /// <summary>
    /// Report options are shared statically. The strings and colours are null, the flags false and
    /// transparency 0 until set. DateStr is plain text, so its format is whatever the caller
    /// writes.
    /// </summary>
    internal class DtlOptions
    {
        /// <summary>
        /// 项目名称
        /// </summary>
        public static string ProjectName { get; set; }
        /// <summary>
        /// 检测人姓名
        /// </summary>
        public static string PeopleName { get; set; }
        /// <summary>
        /// 检测的文件名字
        /// </summary>
        public static string FileName { get; set; }
        /// <summary>
        /// 检测时间
        /// </summary>
        public static string DateStr { get; set; }
        /// <summary>
        /// 是否显示模型快照
        /// </summary>
        public static bool Is3DGraph { get; set; }
        /// <summary>
        /// 是否显示平一面快照
        /// </summary>
        public static bool Is2DGraph { get; set; }



 



        /// <summary>
        /// 参考模型颜色反馈到视图中去===这段为解决问题颜色更改在Idling中
        /// </summary>
        public static Color checkedcolor { get; set; }

        /// <summary>
        /// 发现模型颜色反馈到视图中去
        /// </summary>
        public static Color detectcolor { get; set; }

        /// <summary>
        /// 发现模型的透明度值
        /// </summary>
        public static double transparency { get; set; }


    }
}
