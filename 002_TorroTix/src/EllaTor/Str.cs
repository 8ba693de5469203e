using System.Runtime.CompilerServices;

namespace EllaTor
{
    /// <summary>
    /// Each property is a static, process-wide string with no initial value, so it reads null until
    /// something assigns it.
    /// </summary>
    internal static class Str
    {
        /// <summary>
        /// 切换模型2维图元写入富文本
        /// </summary>
        public static string RectangleStr { get; set; }

        /// <summary>
        /// 切换模型2维图元写入富文本
        /// </summary>
        public static string CircleStr { get; set; }

        /// <summary>
        /// 切换模型2维图元写入富文本
        /// </summary>
        public static string IrregularShapeStr { get; set; }

        /// <summary>
        /// 切换模型2维图元写入富文本
        /// </summary>
        public static string DoorStr { get; set; }

        /// <summary>
        /// 切换模型2维图元写入富文本
        /// </summary>
        public static string Door2Str { get; set; }

        /// <summary>
        /// 切换模型2维图元写入富文本
        /// </summary>
        public static string WindowStr { get; set; }

    }
}
