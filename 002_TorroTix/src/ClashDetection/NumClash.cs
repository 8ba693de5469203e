namespace ClashDetection
{
    /// <summary>
    /// Keeps the soft clash distance (mm) in its range.
    /// </summary>
    class NumClash
    {
        /// <summary>
        /// 软碰撞间距上限(mm)
        /// </summary>
        public const double MaxClash = 500;

        /// <summary>
        /// Returns the distance limited to 0..MaxClash; a value in range comes back as it is.
        /// </summary>
        public double NumClash_hm(double softClash)
        {
            if (softClash < 0)
                return 0;
            if (softClash > MaxClash)
                return MaxClash;
            return softClash;
        }
    }
}
