namespace MepProjects
{
    /// <summary>
    /// 公共常量
    /// </summary>
    internal static class MethodCollect
    {
        /// <summary>Below this a dot product counts as zero (the vectors as perpendicular).</summary>
        public const double Tolerance = 1e-6;
    }
}
