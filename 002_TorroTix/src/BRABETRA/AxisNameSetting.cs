/*
 * Keeps three grid-label display options in static fields and stores them as one
 * semicolon-separated string in the TextWipeout application setting. ReadSetting parses that
 * string into the fields, and WriteSetting formats the fields back and saves.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Drawing.Printing;
using System.Drawing;
namespace BRABETRA
{
    public class AxisNameSetting
    {
        public static bool Wipeout;
        public static string color;
        public static bool hasCircle;
        public static System.Drawing.Color gridNameColor;
        public void ReadSetting()
        {
            var s = Properties.Settings.Default.TextWipeout;
            string[] openOptions = s.Split(';');
            // Fewer than three parts leaves the fields unchanged; an empty setting splits into one
            // empty entry and is skipped.
            if (openOptions.Length > 2)
            {
                AxisNameSetting.Wipeout = openOptions[0] == "1";
                AxisNameSetting.color = openOptions[1];
                AxisNameSetting.hasCircle = openOptions[2] == "1";
            }
        }
        public void WriteSetting()
        {
            // Each part gets a trailing semicolon, so "1;red;0;" splits into four parts, which
            // still passes ReadSetting's length check.
            var s = (AxisNameSetting.Wipeout ? "1" : "0") + ";";
            s += AxisNameSetting.color + ";";
            s += (AxisNameSetting.hasCircle ? "1" : "0") + ";";
            Properties.Settings.Default.TextWipeout = s;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }
    }
}
