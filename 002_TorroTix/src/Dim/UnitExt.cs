/*
 * Extension methods that convert lengths and areas between millimetres and feet through Revit's
 * UnitUtils. ToFeet_2 and ToM_2 further scale their results.
 */
using Autodesk.Revit.DB;
using System;
using System.Data.Common;


namespace Dim
{
    public static class UnitExt
    {
        public static double ToFeet(this double v)
        {
            return UnitUtils.Convert(v, UnitTypeId.Millimeters, UnitTypeId.Feet);
        }
        public static double ToMM(this double v)
        {
            return UnitUtils.Convert(v, UnitTypeId.Feet, UnitTypeId.Millimeters);

        }
        public static double ToFeet_2(this double v)
        {
            // For example, 0.1 mm is about 0.000328 ft, and dividing by 100 gives about 3.28e-6.
            return UnitUtils.Convert(v, UnitTypeId.Millimeters, UnitTypeId.Feet)/100.0;
        }
        public static double ToM_2(this double v)
        {
            // For example, 1 ft converts to 304.8 mm, and dividing by 1,000,000 gives 0.0003048.
            return UnitUtils.Convert(v, UnitTypeId.Feet, UnitTypeId.Millimeters)/1000000.0;
        }

        public static double ToSuqareFeet(this double v)
        {
            // Example: 10,000,000 mm² gives about 107.64 ft².
            return UnitUtils.Convert(v, UnitTypeId.SquareMillimeters, UnitTypeId.SquareFeet);
        }


    }
}
