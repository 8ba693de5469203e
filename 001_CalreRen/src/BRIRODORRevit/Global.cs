namespace BRIRODORRevit
{
    /// <summary>
    /// 全局常量
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// 坐标比较的容差（与 CalreRen.GeoHelper.Eps 相同）
        /// </summary>
        public const double TOLERANCE = 1.0E-09;
    }
}
