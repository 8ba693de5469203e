/*
 * Saves and restores WinForms control state per form through MyRevitBase.MyMemory. The keys are
 * the owning form plus the control name and a suffix such as _Text, _Index or _Checked. The
 * form-level ReadData and WriteData flatten the control tree with SearchAllControls and apply the
 * per-control extension to each entry, logging and skipping any control that throws. The
 * per-control methods dispatch on type through an else-if chain, so a control type not listed is
 * silently ignored. Reading needs each control already placed in its form, because FindForm
 * supplies part of the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CalreRen
{
    /// <summary>
    /// 【窗体缓存】数据
    /// </summary>
    public static class FormControlMemory
    {
        #region 读取数据

        /// <summary>
        /// 【读取数据】
        /// 扩展方法
        /// </summary>
        /// <param name="control">控件扩展</param>
        public static void ReadData(this Control control)
        {
            #region Form

            if (control is Form)
            {
                // A form's own title is taken from the project resources under the key form name
                // plus _Tex, not from the memory cache.
                control.Text = CalreRen.Properties.Resources.ResourceManager.GetString($"{control.Name}_Tex");
            }

            #endregion Form

            #region ComboBox

            else if (control is ComboBox)
            {
                ComboBox control2 = control as ComboBox;

                // Text is restored first and SelectedIndex second, so a stored index of 0 or more
                // replaces the restored text with that item. An index past the item count throws,
                // and the form-level loop catches it.
                control.Text = MyRevitBase.MyMemory.ReadMemory_Cache(control.FindForm().Name, control.Name + "_Text");
                control2.SelectedIndex = MyRevitBase.MyMemory.ReadMemory_Cache(int.Parse, -1, control.FindForm().Name, control.Name + "_Index");
            }

            #endregion ComboBox

            #region TextBox

            else if (control is TextBox)
            {
                TextBox control2 = control as TextBox;

                control.Text = MyRevitBase.MyMemory.ReadMemory_Cache(control.FindForm().Name, control.Name + "_Text");
            }

            #endregion TextBox

            #region CheckBox

            else if (control is CheckBox)
            {
                CheckBox control2 = control as CheckBox;

                // A missing value falls back to false through the default passed to
                // ReadMemory_Cache.
                control2.Checked = MyRevitBase.MyMemory.ReadMemory_Cache(bool.Parse, false, control.FindForm().Name, control.Name + "_Checked");
            }

            #endregion CheckBox

            #region RadioButton

            else if (control is RadioButton)
            {
                RadioButton control2 = control as RadioButton;

                control2.Checked = MyRevitBase.MyMemory.ReadMemory_Cache(bool.Parse, false, control.FindForm().Name, control.Name + "_Checked");
            }

            #endregion RadioButton

            #region TabControl

            else if (control is TabControl)
            {
                TabControl control2 = control as TabControl;
                // The index is tried first. Only when it reads as -1 (the default when nothing
                // parses) does the code fall back to finding the tab by the name stored under
                // _Text.
                int index = MyRevitBase.MyMemory.ReadMemory_Cache(int.Parse, -1, control.FindForm().Name, control.Name + "_SelectedIndex");

                if (index == -1)
                {
                    string text = MyRevitBase.MyMemory.ReadMemory_Cache(control.FindForm().Name, control.Name + "_Text");

                    if (text != "")
                    {
                        // The lookup is by TabPage.Name, matching what WriteData stores, not by
                        // the caption text.
                        var tabPage = control2.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Name == text);

                        if (tabPage != null)
                            control2.SelectedTab = tabPage;
                    }
                }
                else if (control2.TabCount > index)
                {
                    // An out-of-range index is ignored. With a stored 2 and three tabs the third
                    // tab is selected; with only two tabs the selection is left alone.
                    control2.SelectedTab = control2.TabPages[index];
                }
            }

            #endregion TabControl

            #region RichTextBox

            else if (control is RichTextBox)
            {
                RichTextBox control2 = control as RichTextBox;

                control.Text = MyRevitBase.MyMemory.ReadMemory_Cache(control.FindForm().Name, control.Name + "_Text");
            }

            #endregion RichTextBox
        }

        #endregion 读取数据

        #region 写入数据

        /// <summary>
        /// 【写入数据】
        /// 扩展方法
        /// </summary>
        /// <param name="control">控件扩展</param>
        public static void WriteData(this Control control)
        {
            #region Form

            // The Form branch writes nothing; a form's title is only ever read from resources.
            if (control is Form)
            {
            }

            #endregion Form

            #region ComboBox

            else if (control is ComboBox)
            {
                ComboBox control2 = control as ComboBox;

                // Written through the owning form under the same Name_Text and Name_Index keys
                // that ReadData looks up.
                control.FindForm().WriteMemory_KB($"{control.Name}_Text", control.Text);
                control.FindForm().WriteMemory_KB($"{control.Name}_Index", control2.SelectedIndex);
            }

            #endregion ComboBox

            #region TextBox

            else if (control is TextBox)
            {
                TextBox control2 = control as TextBox;

                control.FindForm().WriteMemory_KB($"{control.Name}_Text", control.Text);
            }

            #endregion TextBox

            #region CheckBox

            else if (control is CheckBox)
            {
                CheckBox control2 = control as CheckBox;

                control.FindForm().WriteMemory_KB($"{control.Name}_Checked", control2.Checked);
            }

            #endregion CheckBox

            #region RadioButton

            else if (control is RadioButton)
            {
                RadioButton control2 = control as RadioButton;

                control.FindForm().WriteMemory_KB($"{control.Name}_Checked", control2.Checked);
            }

            #endregion RadioButton

            #region TabControl

            else if (control is TabControl)
            {
                TabControl control2 = control as TabControl;
                control.FindForm().WriteMemory_KB($"{control.Name}_SelectedIndex", control2.SelectedIndex);
                // The tab name is stored next to the index so that ReadData can still find the tab
                // by name. A TabControl with no pages has a null SelectedTab and throws here,
                // which the form-level loop catches.
                control.FindForm().WriteMemory_KB($"{control.Name}_Text", control2.SelectedTab.Name);
            }

            #endregion TabControl

            #region RichTextBox

            else if (control is RichTextBox)
            {
                RichTextBox control2 = control as RichTextBox;

                control.FindForm().WriteMemory_KB($"{control.Name}_Text", control.Text);
            }

            #endregion RichTextBox
        }

        #endregion 写入数据

        #region 窗体级别

        /// <summary>
        /// 【读取窗体级别数据】
        /// </summary>
        /// <param name="form">窗体</param>
        public static void ReadData(this Form form)
        {
            // The form itself is not in the list, so its Text is not read from resources by this
            // call.
            List<Control> allControls = new List<Control>();
            SearchAllControls(form, ref allControls);

            foreach (var item in allControls)
            {
                try
                {
                    // Each control is wrapped separately, so one failing control does not stop the
                    // rest from loading.
                    ReadData(item);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("暂未实现读取控件：" + item.Name + "\t" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 【写入窗体级别数据】
        /// </summary>
        /// <param name="form">窗体</param>
        public static void WriteData(this Form form)
        {
            List<Control> allControls = new List<Control>();
            SearchAllControls(form, ref allControls);

            foreach (var item in allControls)
            {
                try
                {
                    // Failures are only logged to the console; the remaining controls are still
                    // written.
                    item.WriteData();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("暂未实现读取控件：" + item.Name + "\t" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 【获取全部子级控件】
        /// </summary>
        /// <param name="control">待获取的控件</param>
        /// <param name="allControls">存储器</param>
        public static void SearchAllControls(Control control, ref List<Control> allControls)
        {
            // Depth-first, with each control added before its own children. For Form → Panel →
            // TextBox the list becomes [Panel, TextBox].
            foreach (Control item in control.Controls)
            {
                allControls.Add(item);
                SearchAllControls(item, ref allControls);
            }
        }

        #endregion 窗体级别
    }
}
