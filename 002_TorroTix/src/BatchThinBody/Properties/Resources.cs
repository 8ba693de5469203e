/*
 * Each image property returns null instead of a bitmap, so code that shows them gets no image.
 */
namespace BatchThinBody.Properties
{
    /// <summary>
    /// 界面按钮图片。第一版提交中没有图片资源（.resx），这里返回 null，按钮只显示文字。
    /// </summary>
    internal class Resources
    {
        internal static System.Drawing.Bitmap startplay_idle => null;
        internal static System.Drawing.Bitmap info => null;
        internal static System.Drawing.Bitmap clear => null;
        internal static System.Drawing.Bitmap _10 => null;
    }
}
