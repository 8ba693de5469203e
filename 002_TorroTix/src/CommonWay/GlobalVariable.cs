namespace CommonWay
{
    /// <summary>
    /// 全局容差
    /// </summary>
    internal static class GlobalVariable
    {
        /// <summary>
        /// 0.001 的比较容差
        /// </summary>
        internal static double num001 = 0.001;
    }
}
