namespace CalreRen.GEO
{
    /// <summary>
    /// 几何处理的选项：点序方向、最短线长与点重合精度（英尺）
    /// </summary>
    public static class THEoptionJD
    {
        /// <summary>
        /// 轮廓点序是否取顺时针
        /// </summary>
        public static bool isClockwise = false;

        /// <summary>
        /// 短于此长度的线段被去掉（约 1 mm）
        /// </summary>
        public static double minDistance = 1.0 / 304.8;

        /// <summary>
        /// 点重合、线长判断的精度
        /// </summary>
        public static double Precision = 0.0001;
    }
}
