/*
 * Extension methods that set a form control's state based on its concrete type. The overload
 * taking a demand string acts only when the lowercased control name contains it, and then
 * delegates to the type-based overload.
 */
using System.Linq;
using System.Windows.Forms;

namespace ZenneTix
{
    static class WindowsFormMethods
    {
        public static void ReadData(this Control control, Form form, string demand)
        {
            var name = control.Name.ToLower();

            // The name is lowercased, so a demand with capitals never matches; "txtWidth" matches
            // "width".
            if (!name.Contains(demand))
            {

                return;
            }


            control.ReadData(form);
        }


        public static void ReadData(this Control control, Form form)
        {
            var text = control.Name.ToLower();

            // The type checks are separate ifs, not else-ifs, so every matching branch runs.
            if (control is ComboBox comboBox)
            {
                comboBox.SelectedValue = control.Text;

            }


            if (control is TextBox textBox)
            {
                control.Text = textBox.Text;
            }

            if (control is CheckBox checkBox)
            {
                checkBox.Checked = checkBox.Text == control.Text;
            }

            if (control is RadioButton radioButton)
            {
                radioButton.Checked = radioButton.Text == control.Text;
            }
            if (control is TabControl tabControl)
            {
                // The tab page is found by a Name equal to the tab control's lowercased Name; when
                // none matches, the method returns without changing the selected tab.
                var tab = tabControl.TabPages.Cast<TabPage>().ToList().Find(p => p.Name == text);
                if (tab is null)
                    return;
                tabControl.SelectedTab = tab;
            }

            if (control is RichTextBox textBoxes)
            {
                textBoxes.Text = control.Text;

            }


        }

    }
}
