using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

public class Constant
{
    /// <summary>
    /// 1/304.8 rounded to 10 places. For example, 1000 mm gives 3.2808399 ft.
    /// </summary>
    private const double _mmToFeet = 0.0032808399;

    /// <summary>
    /// 1/0.3048 at full precision. For example, 1 m gives about 3.28084 ft.
    /// </summary>
    private const double _mToFeet = 3.280839895013123;
    /// <summary>
    /// π rounded to 7 decimals, about 2.7e-8 below Math.PI.
    /// </summary>
    private const double _Pi = 3.1415926;

    /// <summary>
    ///     Convert millimeters value to feet
    /// </summary>
    /// <param name="mmValue">The input value in millimeters</param>
    /// <returns>Return coverted value in feet</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static double MmToFeet(double mmValue)
    {
        double p = mmValue * _mmToFeet;
        return p;
    }

    /// <summary>
    ///     Convert meters value to feet
    /// </summary>
    /// <param name="mValue">The input value in meters</param>
    /// <returns>Return coverted value in feet</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static double MToFeet(double mValue)
    {
        double p = mValue * _mToFeet;
        return p;
    }

    /// <summary>
    ///     Return PI value
    /// </summary>
    /// <returns>Pi</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static double Pi()
    {
        return _Pi;
    }
}
