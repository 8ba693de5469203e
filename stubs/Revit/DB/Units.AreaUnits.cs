// A stand-in for Revit's API, written for this project's callers: area units, which Dim.UnitExt converts between.
namespace Autodesk.Revit.DB
{
    public static partial class UnitTypeId
    {
        public static ForgeTypeId SquareFeet => new ForgeTypeId("autodesk.unit.unit:squareFeet");
        public static ForgeTypeId SquareMillimeters => new ForgeTypeId("autodesk.unit.unit:squareMillimeters");
    }

    public static partial class UnitUtils
    {
        static UnitUtils()
        {
            // Square feet per unit: the same table, squared.
            FeetPerUnit["autodesk.unit.unit:squareFeet"] = 1.0;
            FeetPerUnit["autodesk.unit.unit:squareMillimeters"] = 1.0 / (304.8 * 304.8);
        }
    }
}
