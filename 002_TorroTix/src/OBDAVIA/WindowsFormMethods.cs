/*
 * Collects values from WinForms controls into shared static state on NoticeCommandHandler.
 * keyTypeSelect maps keys to chosen or typed values, doubleKeyTypeSelect gathers the names of
 * unchecked check boxes, and workSelect holds a radio button's text. A control name may list
 * several keys separated by commas.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace OBDAVIA
{
    internal static class WindowsFormMethods
    {
        /// <summary>
        /// 根据需求读取窗体数据
        /// </summary>
        /// <param name="form"></param>
        /// <param name="control"></param>
        /// <param name="demand"></param>
        public static void ReadData(this Control control, Form form, string demand)
        {
            string name = control.Name;

            if (!name.Contains(demand)) return;//判断控制符是哪种情况

            if (control is ComboBox box && box.SelectedItem != null)//ComboBox
            {
                // For the name "Wall, Floor" and the demand "Floor", the trimmed segment "Floor"
                // becomes the key. The first segment containing demand is used.
                List<string> coName = name.Split(',').Select(s => s.Trim()).ToList();
                string key = coName.Find(s => s.Contains(demand));

                if (key != null)
                {
                    // TryAdd keeps the first value stored for a key, so a later read of the same
                    // key does not overwrite it.
                    NoticeCommandHandler.keyTypeSelect.TryAdd(key, $"{box.SelectedItem}");
                }
            }
        }

        /// <summary>
        /// 没有指定读取范围的情况
        /// </summary>
        /// <param name="form"></param>
        /// <param name="control"></param>
        public static void ReadData(this Control control, Form form)
        {
            string name = control.Name;
            int count = control.Name.Split(',').Length;

            if (control is ComboBox box && box.SelectedItem != null)//ComboBox
            {
                // Combo boxes and text boxes whose names list more than one key are ignored by
                // this overload.
                if (count == 1)
                {
                    NoticeCommandHandler.keyTypeSelect.TryAdd(box.Name, $"{box.SelectedItem}");
                }
            }
            else if (control is TextBox textBox && !textBox.Text.IsEmpty())
            {
                if (count == 1)
                {
                    NoticeCommandHandler.keyTypeSelect.TryAdd(textBox.Name, $"{textBox.Text.Trim()}");
                }
            }
            else if (control is CheckBox checkBox)
            {
                if (checkBox.Checked)
                {
                    // The full name is the key and its first segment is the value, so "Beam,x"
                    // maps to "Beam".
                    NoticeCommandHandler.keyTypeSelect.TryAdd(checkBox.Name, $"{checkBox.Name.Split(',')[0]}");
                }
                else
                {
                    NoticeCommandHandler.doubleKeyTypeSelect.Add(checkBox.Name);
                }
            }
            else if (control is RadioButton button)
            {
                if (button.Checked)
                {
                    // Each checked radio button overwrites workSelect, so the last one read wins.
                    NoticeCommandHandler.workSelect = button.Text;
                }
            }
        }
    }
}
