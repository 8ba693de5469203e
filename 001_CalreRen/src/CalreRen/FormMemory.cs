/*
 * Saves and restores a form's control values through an ini file. SaveControlsValue walks every
 * control, nested ones too, and writes name=value lines for text boxes, combo boxes, check boxes,
 * radio buttons and numeric boxes. It rewrites the form's section at the end of the file.
 * GetMemory reads that section back, and SetControlsValue parses each line into the control of the
 * same name, so text written by one must parse in the other. Reading and writing both use the
 * system default encoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ValtavikDotNetHelper
{
    /// <summary>
    /// Keeps the values of a form's controls in an ini file: one section per form name, one
    /// "control=value" line per control.
    /// </summary>
    public static class FormMemory
    {
        /// <summary>
        /// True only when the section holds at least one name=value line; a bare section header
        /// counts as absent.
        /// </summary>
        public static bool IsExistByName(string ini, string formName)
        {
            return GetMemory(ini, formName).Length > 0;
        }

        /// <summary>
        /// The "control=value" lines stored under the form's section; none when the file or the
        /// section is missing.
        /// </summary>
        public static string[] GetMemory(string ini, string formName)
        {
            if (string.IsNullOrEmpty(ini) || !File.Exists(ini))
            {
                return new string[0];
            }
            var lines = new List<string>();
            bool inSection = false;
            // Lines before the first header are skipped, and another header ends collection. A
            // repeated header with this name resumes it.
            foreach (string line in File.ReadAllLines(ini, Encoding.Default))
            {
                string t = line.Trim();
                if (t.StartsWith("[") && t.EndsWith("]"))
                {
                    inSection = t.Substring(1, t.Length - 2) == formName;
                }
                else if (inSection && t.Contains("="))
                {
                    lines.Add(t);
                }
            }
            return lines.ToArray();
        }

        /// <summary>
        /// Puts the stored values back into the controls of the same name.
        /// </summary>
        public static void SetControlsValue(this Form form, string[] memory)
        {
            foreach (string line in memory)
            {
                // GetMemory keeps only lines containing '=', so i is found; the value keeps any
                // further '=' characters.
                int i = line.IndexOf('=');
                string name = line.Substring(0, i);
                string value = line.Substring(i + 1);
                // Nested controls are searched too. A name with no match gives null, which no
                // branch below matches, so that line is ignored.
                Control c = form.Controls.Find(name, true).FirstOrDefault();
                // Editable combo boxes restore their text, while DropDownList ones restore an
                // index clamped to the last item, matching how they are saved.
                if (c is TextBox || c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    c.Text = value;
                }
                else if (c is ComboBox)
                {
                    ((ComboBox)c).SelectedIndex = Math.Min(int.Parse(value), ((ComboBox)c).Items.Count - 1);
                }
                else if (c is CheckBox)
                {
                    ((CheckBox)c).Checked = bool.Parse(value);
                }
                else if (c is RadioButton)
                {
                    ((RadioButton)c).Checked = bool.Parse(value);
                }
                else if (c is NumericUpDown)
                {
                    ((NumericUpDown)c).Value = decimal.Parse(value);
                }
            }
        }

        /// <summary>
        /// Writes the values of the form's text boxes, combo boxes, check boxes, radio buttons and
        /// numeric boxes under the form's section, replacing what was stored there.
        /// </summary>
        public static void SaveControlsValue(this Form form, string ini)
        {
            if (string.IsNullOrEmpty(ini))
            {
                return;
            }
            var values = new List<string>();
            foreach (Control c in AllControls(form))
            {
                // Unnamed controls are skipped because restoring looks controls up by name.
                if (string.IsNullOrEmpty(c.Name))
                {
                    continue;
                }
                if (c is TextBox)
                {
                    values.Add(c.Name + "=" + c.Text);
                }
                else if (c is ComboBox)
                {
                    var cb = (ComboBox)c;
                    values.Add(c.Name + "=" + (cb.DropDownStyle == ComboBoxStyle.DropDownList ? cb.SelectedIndex.ToString() : cb.Text));
                }
                else if (c is CheckBox)
                {
                    // bool writes True or False, which bool.Parse reads back.
                    values.Add(c.Name + "=" + ((CheckBox)c).Checked);
                }
                else if (c is RadioButton)
                {
                    values.Add(c.Name + "=" + ((RadioButton)c).Checked);
                }
                else if (c is NumericUpDown)
                {
                    values.Add(c.Name + "=" + ((NumericUpDown)c).Value);
                }
            }
            var lines = File.Exists(ini) ? File.ReadAllLines(ini, Encoding.Default).ToList() : new List<string>();
            // Only the first header equal to the form's name is replaced.
            int start = lines.FindIndex(l => l.Trim() == "[" + form.Name + "]");
            if (start >= 0)
            {
                int end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
                // With lines [A], x=1, [B], y=2, saving form A removes the first two lines; the
                // new [A] section then goes after y=2.
                lines.RemoveRange(start, (end < 0 ? lines.Count : end) - start);
            }
            lines.Add("[" + form.Name + "]");
            lines.AddRange(values);
            File.WriteAllLines(ini, lines, Encoding.Default);
        }

        /// <summary>
        /// Depth-first, each control before its children, so controls inside containers are saved
        /// as well.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c))
                {
                    yield return child;
                }
            }
        }
    }
}
