namespace CalreRen.GEO
{
    /// <summary>
    /// 几何计算的常量
    /// </summary>
    public static class GeoMath
    {
        /// <summary>
        /// 点到平面距离的判断阈值
        /// </summary>
        public const double Threshold = 1.0E-09;
    }
}
