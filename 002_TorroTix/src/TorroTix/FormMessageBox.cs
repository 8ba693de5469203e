/*
 * Builds a small fixed-size dialog that stays on top and shows a message with optional detail
 * text. It offers Yes/No buttons or a single OK button, each carrying a DialogResult. Whoever
 * shows the form reads the chosen result once it closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorroTix
{
    /// <summary>
    /// 数据提示框：标题 title，正文 message，detail 不为空时附在正文后；bYesNo 为 true 时带“是/否”按钮，否则只有“确定”。
    /// </summary>
    public class FormMessageBox : Form
    {
        public FormMessageBox(string message, string detail, bool bYesNo, string title, string iconName)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            TopMost = true;
            ClientSize = new Size(320, 140);
            // Detail, when present, goes on its own line under the message; null or empty detail
            // shows the message alone.
            Label label = new Label { Text = string.IsNullOrEmpty(detail) ? message : message + "\n" + detail, Location = new Point(12, 12), Size = new Size(296, 80) };
            Controls.Add(label);
            // RightToLeft flow puts the first-added button at the right, so "否" sits right of "是".
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            if (bYesNo)
            {
                buttons.Controls.Add(new Button { Text = "否", DialogResult = DialogResult.No });
                buttons.Controls.Add(new Button { Text = "是", DialogResult = DialogResult.Yes });
            }
            else
            {
                Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
                // OK also closes explicitly, so the form closes even when it is shown without
                // ShowDialog.
                ok.Click += (s, e) => Close();
                buttons.Controls.Add(ok);
            }
            Controls.Add(buttons);
        }
    }
}
