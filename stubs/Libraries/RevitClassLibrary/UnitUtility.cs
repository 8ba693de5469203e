// Replaces RevitClassLibrary (not served by any registry): UnitUtility.Converter, the number a text box holds.
using System.Globalization;

namespace RevitClassLibrary.MModels
{
    public static partial class UnitUtility
    {
        /// <summary>The number written in the text ("." as decimal point); 0 when it holds none.</summary>
        public static double Converter(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;
        }
    }
}
