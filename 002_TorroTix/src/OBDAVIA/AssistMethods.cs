/*
 * Debugging helpers for a Revit add-in, written as extension methods. The Show overloads display a
 * value in a Revit TaskDialog. The Download overloads write text, strings, points or curves to one
 * fixed text file on the desktop and then show its path. Each Download overwrites that file, and
 * the curve overload passes its points on to the point overload.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace OBDAVIA
{
    internal static class AssistMethods
    {
        public static void Show(this string str)
        {
            TaskDialog.Show("1", $"{str}");
        }

        public static void Show(this int a)
        {
            TaskDialog.Show("1", $"内容{a}");
        }

        public static void Show(this double db)
        {
            TaskDialog.Show("1", $"{db} 2");
        }

        public static void Show(this List<string> strList)
        {
            var str = string.Empty;
            // Each entry is followed by a newline, so an empty list shows an empty dialog.
            strList.ForEach(s => str += $"{s}\n");
            TaskDialog.Show("00", $"{str}");
        }

        public static void Download(this string str)
        {
            var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var path = Path.Combine(desktop, "临时文件.txt");

            StreamWriter sw = new StreamWriter(path);
            sw.WriteLine(str);
            TaskDialog.Show("00", $"导出成功\n{path}");
            sw.Close();
        }

        public static void Download(this List<string> strList)
        {
            var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var path = Path.Combine(desktop, "临时文件.txt");

            StreamWriter sw = new StreamWriter(path);
            strList.ForEach(str => sw.WriteLine(str));
            TaskDialog.Show("00", $"导出成功\n{path}");
            sw.Close();
        }

        public static void Download(this List<XYZ> points)
        {
            var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var path = Path.Combine(desktop, "临时文件.txt");

            StreamWriter sw = new StreamWriter(path);
            // Writes one line per point, with X, Y and Z joined by commas.
            points.ForEach(pt => sw.WriteLine($"{pt.X},{pt.Y},{pt.Z}"));
            TaskDialog.Show("00", $"导出成功\n{path}");
            sw.Close();
        }

        public static void Download(this List<Curve> curves)
        {
            List<XYZ> pts = new List<XYZ>();
            // Tessellate returns points approximating each curve, so a line contributes its two
            // end points. The points of all curves are joined in list order before writing.
            curves.ForEach(c => pts.AddRange(c.Tessellate()));
            pts.Download();
        }
    }
}
