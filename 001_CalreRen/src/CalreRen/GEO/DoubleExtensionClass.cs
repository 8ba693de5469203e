/*
 * Compares two doubles within a tolerance, 0.0001 by default; a difference exactly equal to the
 * tolerance counts as unequal.
 */
using System.Runtime.CompilerServices;

namespace CalreRen.GEO
{
    public static class DoubleExtensionClass
    {
        private const double Tolerance = 0.0001;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAlmostEqualTo(this double a, double b, double tolerance = Tolerance)
        {
            return System.Math.Abs(a - b) < tolerance;
        }
    }
}
