namespace AutoSpotDimensionAddin
{
    /// <summary>
    /// Settings shared by the curve helpers: the distance under which two points or curves count
    /// as meeting (feet), whether FastCurveIntersection falls back to that distance when two
    /// curves do not intersect, and whether a closed loop is first tried as a polygon in input
    /// order.
    /// </summary>
    public static class ElementAddInManager
    {
        public static double DeviationPrecision = 0.001;

        public static bool ifCompareDistance = true;

        public static bool ifInpuCurvePolygon = true;

        /// <summary>
        /// Snaps a curve parameter to the DeviationPrecision grid, so that values apart only by
        /// float noise become equal.
        /// </summary>
        public static void GradientParaModify(ref double value)
        {
            value = System.Math.Round(value / DeviationPrecision) * DeviationPrecision;
        }
    }
}
