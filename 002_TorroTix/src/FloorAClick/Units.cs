using Autodesk.Revit.DB;

namespace FloorAClick
{
    /// <summary>
    /// Shows internal values in the units the form's boxes use: lengths in millimetres.
    /// </summary>
    public static class Units
    {
        /// <summary>
        /// A length in feet as millimetres, rounded to two decimals: 20 ft gives "6096". Other unit types are shown as they are.
        /// </summary>
        public static string ChangeToCurrentUnitsString(double value, UnitType unitType)
        {
            if (unitType == UnitType.UT_Length)
            {
                return (value * 304.8).ToString("0.##");
            }
            return value.ToString("0.##");
        }
    }
}
