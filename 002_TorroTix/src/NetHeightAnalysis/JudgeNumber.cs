/*
 * A KeyPress filter that keeps a text box to a number of at most 500, with at most one decimal
 * point and no leading point. It sets e.Handled to reject a key and leaves it false to accept it;
 * backspace and the point get special rules, traced below.
 */
using System;
using System.Linq;

namespace NetHeightAnalysis
{
    class JudgeNumber
    {
        public JudgeNumber(object sender, System.Windows.Forms.KeyPressEventArgs e, System.Windows.Forms.TextBox textBox1)
        {
            if (textBox1.Text.Length > 0)
            {
                float num;
                bool result = float.TryParse(textBox1.Text, out num);
                // Backspace is always let through once the current value is 300 or more.
                if (result && num >= 300f && e.KeyChar == '\b')
                {
                    return;
                }
                // A key is accepted when the new text parses to at most 500, or when it is
                // backspace or a point: "50" then "0" gives 500 and is accepted, while "50" then
                // "1" gives 501 and is rejected.
                bool flag2 = (float.TryParse(textBox1.Text + e.KeyChar, out num) && num <= 500f) || (e.KeyChar == '\b' || e.KeyChar == '.');
                // A second decimal point is rejected even though the point passes the test above.
                if (flag2 && !(textBox1.Text.Contains(".") && e.KeyChar == '.'))
                {
                    return;
                }
                else
                {
                    e.Handled = true; return;
                }
            }
            else
            {
                // A decimal point cannot be the first character.
                if (e.KeyChar == '.')
                {
                    e.Handled = true;
                    return;
                }
                float num2;
                bool parsed = float.TryParse(textBox1.Text + e.KeyChar, out num2);
                if (parsed && num2 > 500f)
                {
                    textBox1.Text = "500";
                    e.Handled = true;
                    return;
                }
                // Into an empty box any key that does not form a number, other than backspace, is
                // rejected.
                if (!parsed && e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
                return;
            }
        }
    }
}
