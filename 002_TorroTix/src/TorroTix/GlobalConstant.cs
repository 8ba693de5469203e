namespace BRIRODORRevitDAC
{
    /// <summary>
    /// 全局常量：提示框标题与屏显数值的小数位数。
    /// </summary>
    public static class GlobalConstant
    {
        /// <summary>
        /// 提示框标题。
        /// </summary>
        public const string AppTitle = "BRIRODOR";

        /// <summary>
        /// 屏幕显示数值保留的小数位数。
        /// </summary>
        public static int ScreamWindowPrecise = 2;
    }
}
