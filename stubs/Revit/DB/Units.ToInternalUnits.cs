// A stand-in for Revit's API, written for this project's callers: converting a value to internal units (feet), the floor and ceiling base class.
namespace Autodesk.Revit.DB
{
    public static partial class UnitUtils
    {
        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) => value * FeetPerUnit[unitTypeId.TypeId];
    }

    /// <summary>The base of floors and ceilings. The stand-in's Floor is declared on Element, so no element is one here.</summary>
    public partial class CeilingAndFloor : Element { }
}
