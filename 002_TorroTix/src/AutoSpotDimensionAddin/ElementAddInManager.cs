namespace AutoSpotDimensionAddin
{
    /// <summary>
    /// Settings shared by the curve helpers: the distance under which two points or curves count
    /// as meeting (feet), and whether FastCurveIntersection falls back to that distance when two
    /// curves do not intersect.
    /// </summary>
    public static class ElementAddInManager
    {
        public static double DeviationPrecision = 0.001;

        public static bool ifCompareDistance = true;
    }
}
