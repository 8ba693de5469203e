using System.Windows.Forms;

namespace BRIRODORRevitDAC
{
    /// <summary>
    /// 提示框：消息、详细内容、是否带取消按钮、标题与帮助主题。
    /// </summary>
    public class FormMessageBox : Form
    {
        private Label label_Message;
        private Button button_OK;
        private Button button_Cancel;
        private string m_HelpTopic;

        public FormMessageBox(string message, string detail, bool bCancel, string caption, string helpTopic)
        {
            m_HelpTopic = helpTopic;
            Text = caption;
            Name = "FormMessageBox";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 130);

            label_Message = new Label { Name = "label_Message", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(296, 76) };
            label_Message.Text = detail.Length > 0 ? message + "\n" + detail : message;
            button_OK = new Button { Name = "button_OK", Text = "确定", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(152, 96), Size = new System.Drawing.Size(75, 23) };
            button_OK.Click += (s, e) => Close();
            Controls.Add(label_Message);
            Controls.Add(button_OK);
            AcceptButton = button_OK;
            if (bCancel)
            {
                button_Cancel = new Button { Name = "button_Cancel", Text = "取消", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(233, 96), Size = new System.Drawing.Size(75, 23) };
                button_Cancel.Click += (s, e) => Close();
                Controls.Add(button_Cancel);
                CancelButton = button_Cancel;
            }
            else
            {
                button_OK.Location = new System.Drawing.Point(233, 96);
            }
        }
    }
}
