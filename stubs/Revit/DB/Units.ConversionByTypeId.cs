// A stand-in for Revit's API, written for this project's callers: unit conversion by unit type ids.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
        public override bool Equals(object obj) => obj is ForgeTypeId other && other.TypeId == TypeId;
        public override int GetHashCode() => TypeId?.GetHashCode() ?? 0;
    }

    public static partial class UnitTypeId
    {
        public static ForgeTypeId Feet => new ForgeTypeId("autodesk.unit.unit:feet");
        public static ForgeTypeId Millimeters => new ForgeTypeId("autodesk.unit.unit:millimeters");
    }

    public static partial class UnitUtils
    {
        /// <summary>Feet per unit, for the units that callers name.</summary>
        private static readonly Dictionary<string, double> FeetPerUnit = new Dictionary<string, double>
        {
            { "autodesk.unit.unit:feet", 1.0 },
            { "autodesk.unit.unit:millimeters", 1.0 / 304.8 },
        };

        public static double Convert(double value, ForgeTypeId currentUnit, ForgeTypeId desiredUnit)
            => value * FeetPerUnit[currentUnit.TypeId] / FeetPerUnit[desiredUnit.TypeId];
    }
}
