/*
 * Debugging helpers written as extension methods. The Show overloads put a value's text in a WPF
 * message box. The Download overloads write values line by line to one fixed text file and
 * overwrite it on every call. The string and string-list writers then show the same content. The
 * point and curve writers only write. Curves are tessellated into points and passed to the point
 * writer, so each of their output lines is an X,Y,Z triple.
 */
namespace ZenneTix
{
    #region Namespaces
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.DB; 
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// 给result打印结果 
    /// </summary>
    internal static class AssistMethods
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Show(this string str)
        {
            System.Windows.MessageBox.Show(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Show(this int a)
        {
            System.Windows.MessageBox.Show(a.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Show(this double db)
        {
            System.Windows.MessageBox.Show(db.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Show(this List<string> strList)
        {
            var str = string.Empty;
            // Adds a newline after every item, including the last one, so an empty list shows an
            // empty box.
            strList.ForEach(s => str += s + "\n");
            System.Windows.MessageBox.Show(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Download(this string str)
        {
            // A StreamWriter opened on a path with no append flag replaces whatever the file held
            // before.
            using (var sw = new StreamWriter(@"C:\Users\Administrator\Desktop\今天开心么\temp双蛋+宝鲜烩(精毛不易).txt"))
                sw.WriteLine(str);
            str.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Download(this List<string> strList)
        {
            // Same fixed path as the single-string writer, so each Download call overwrites the
            // output of any earlier one.
            using (var sw = new StreamWriter(@"C:\Users\Administrator\Desktop\今天开心么\temp双蛋+宝鲜烩(精毛不易).txt"))
                strList.ForEach(str => sw.WriteLine(str));
            strList.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Download(this List<XYZ> points)
        {
            // Each point becomes one comma-separated line of its raw X, Y and Z values in Revit
            // internal units (feet).
            using (var sw = new StreamWriter(@"C:\Users\Administrator\Desktop\今天开心么\temp双蛋+宝鲜烩(精毛不易).txt"))
                points.ForEach(pt => sw.WriteLine(pt.X + "," + pt.Y + "," + pt.Z));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Download(this List<Curve> curves)
        {
            var pts = new List<XYZ>();
            // Tessellate returns each curve's points from end to end, so an endpoint shared by
            // consecutive curves is written twice.
            curves.ForEach(c => pts.AddRange(c.Tessellate()));
            pts.Download();
        }
    }
}
