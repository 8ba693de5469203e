/*
 * Two small dialogs built in code: one registers a user name and password, and the other asks for
 * a password reset for a user name. Each one sends its request through BRIRODORFamilyRest when its
 * button is clicked. On a reply Code of 0 it closes with OK; otherwise it shows a warning and
 * stays open for another try. Because the client turns a failed request into Code -1, a network
 * failure also ends in the warning.
 */
using System;
using System.Windows.Forms;
using BRIRODORFamilyInterFace;

namespace TalteNix.Commands.Login
{
    /// <summary>
    /// 注册窗口
    /// </summary>
    public class FormRegID : Form
    {
        /// <summary>
        /// Must be set before the button is clicked, because the form does not create a client of
        /// its own. Its RestUrl is the base address that registration uses.
        /// </summary>
        public BRIRODORFamilyRest RestApi;
        private TextBox txtRegName;
        private TextBox txtPassword;
        private Button btnOk;

        public FormRegID()
        {
            txtRegName = new TextBox { Left = 90, Top = 12, Width = 160 };
            txtPassword = new TextBox { Left = 90, Top = 42, Width = 160, UseSystemPasswordChar = true };
            btnOk = new Button { Left = 175, Top = 75, Width = 75, Text = "注册" };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { new Label { Left = 12, Top = 15, Width = 75, Text = "用户名" }, txtRegName, new Label { Left = 12, Top = 45, Width = 75, Text = "密码" }, txtPassword, btnOk });
            ClientSize = new System.Drawing.Size(265, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "注册";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both fields are trimmed, so leading and trailing spaces in the user name and
            // password are dropped before sending.
            ELogin result = RestApi.PostRegister(RestApi.RestUrl, txtRegName.Text.Trim(), txtPassword.Text.Trim());
            if (result.Code == 0)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            MessageBox.Show("注册失败", "注册", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>
    /// 忘记密码窗口
    /// </summary>
    public class FormRegForget : Form
    {
        private readonly string mUrl;
        public TextBox txtRegName;
        private Button btnOk;

        public FormRegForget(string url)
        {
            mUrl = url;
            txtRegName = new TextBox { Left = 90, Top = 12, Width = 160 };
            btnOk = new Button { Left = 175, Top = 45, Width = 75, Text = "确定" };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { new Label { Left = 12, Top = 15, Width = 75, Text = "用户名" }, txtRegName, btnOk });
            ClientSize = new System.Drawing.Size(265, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "忘记密码";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A new client is made for this one call, and the stored address is also passed as the
            // base for the endpoint.
            ELogin result = new BRIRODORFamilyRest { RestUrl = mUrl }.PostForgetPassword(mUrl, txtRegName.Text.Trim());
            if (result.Code == 0)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            MessageBox.Show("重置密码失败", "忘记密码", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
