/*
 * Tolerance comparisons for doubles. Each method works on d1 - d2, or on the value itself, and
 * treats the band from -tolerance to +tolerance as equal. With the default tolerance of 0 they
 * reduce to exact comparisons.
 */
#region

#endregion

public static class BrirodorDoubleExtend
{
    /// <summary>
    ///     Tolerance.
    /// </summary>
    private const double Precision = 0.01;

    private const double BulgePrecision = 0.00009;

    public static bool IsEqual(this double d1, double d2, double tolerance = 0)
    {
        var value = (d1 - d2);
        return value >= -tolerance && value <= tolerance;
    }

    public static bool IsLess(this double d1, double d2, double tolerance = 0)
    {
        var value = (d1 - d2);
        return value<-tolerance;
    }

    /// <summary>
    /// True when d1 is at most d2 plus tolerance. For 1.005 against 1.0 with tolerance 0.01, the
    /// difference 0.005 passes.
    /// </summary>
    public static bool IsThanEq(this double d1, double d2, double tolerance = 0)
    {
        var value = (d1 - d2);
        return !(value > tolerance);
    }
    public static bool IsZero(this double value, double tolerance = 0)
    {
        return value >= -tolerance && value <= tolerance;
    }
    public static bool IsNotZero(this double value, double tolerance = 0)
    {
        return !(value >= -tolerance && value <= tolerance);
    }
}
