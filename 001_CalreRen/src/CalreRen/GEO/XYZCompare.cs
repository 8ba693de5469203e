using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

/// <summary>
/// Orders points by two coordinate indices (0 = X, 1 = Y, 2 = Z), with the first index taking
/// priority. Values within the tolerance (0.0001 by default) count as equal.
/// </summary>
public class XYZCompare : IComparer<XYZ>
{
    private const double Tolerance = 0.0001;
    private int[] indexes;
    private double tolerance;

    /// <summary>
    ///     排序
    /// </summary>
    /// <param name="indexes">排序优先规则</param>
    /// <param name="tolerance"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public XYZCompare(int[] indexes, double tolerance = Tolerance)
    {
        this.indexes = indexes;
        this.tolerance = tolerance;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Compare(XYZ x, XYZ y)
    {
        // For example, with {1,0}, (5,2) against (3,2.00005) has equal Y, so X decides and the
        // result is 1.
        if (BRIRODORUtil.IsAlmostEqual(x[indexes[0]], y[indexes[0]], tolerance))
        {
            if (BRIRODORUtil.IsAlmostEqual(x[indexes[1]], y[indexes[1]], tolerance))
                return 0;
            if (x[indexes[1]] < y[indexes[1]])
                return -1;
            return 1;
        }

        if (x[indexes[0]] < y[indexes[0]])
            return -1;
        return 1;
    }
}
