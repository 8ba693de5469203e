/*
 * Compares doubles against an absolute, strict tolerance: under the default 0.0001, 1.00005 counts
 * as equal to 1.0, but 1.0002 does not.
 */
using System;
using System.Runtime.CompilerServices;

namespace CalreRen.GEO;

public static class BRIRODORUtil
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsAlmostEqual(double a, double b, double tolerance = 0.0001)
    {
        return Math.Abs(a - b) < tolerance;
    }
}
