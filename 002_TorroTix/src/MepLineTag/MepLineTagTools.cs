using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI.Selection;

namespace MepLineTag
{
    /// <summary>
    /// 只允许选择风管或管道
    /// </summary>
    public class PipeSelectFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is Pipe || elem is Duct;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }

    /// <summary>
    /// 参数读取
    /// </summary>
    public static class ParameterTool
    {
        /// <summary>The parameter's number, 0 when the element lacks it.</summary>
        public static double GetParameterDouble(Element element, BuiltInParameter bip)
        {
            Parameter p = element.get_Parameter(bip);
            return p == null ? 0 : p.AsDouble();
        }

        /// <summary>The parameter's text (its string, else its display value), "" when the element lacks it.</summary>
        public static string GetParameterValueString(Element element, BuiltInParameter bip)
        {
            Parameter p = element.get_Parameter(bip);
            if (p == null) return "";
            return p.StorageType == StorageType.String ? p.AsString() ?? "" : p.AsValueString() ?? "";
        }
    }

    /// <summary>
    /// Keeps a form's choices: one line per text box, radio button and combo box, in a file named
    /// after the form in the user's application data folder.
    /// </summary>
    public class FileTool
    {
        public static string GetFilePath(Form form)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MepLineTag", form.Name + ".txt");
        }

        public void WriteFile(Form form)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Control c in AllControls(form))
            {
                if (c is TextBox tb) sb.AppendLine(c.Name + "=" + tb.Text);
                else if (c is RadioButton rb) sb.AppendLine(c.Name + "=" + rb.Checked);
                else if (c is ComboBox cb) sb.AppendLine(c.Name + "=" + cb.Text);
            }
            string path = GetFilePath(form);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString());
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c)) yield return child;
            }
        }
    }
}
