/*
 * Reuses the tip form as a message dialog. The constructor detaches the tip handlers, fixes the
 * border and adds OK and Cancel buttons. Its load handler lays out the label and buttons from
 * Messages and isShowCancel, which callers set before showing the form, and isOK is read after it
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalreRen
{
    public partial class FormResultTip
    {
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// 【消息对话框】显示 Messages 与"确定"按钮，isShowCancel 时另有"取消"；关闭后 isOK 表示是否按了"确定"
        /// </summary>
        public FormResultTip()
        {
            InitializeComponent();
            // Removing these keeps the tip behaviour from running alongside the dialog; removing a
            // handler that is not attached does nothing.
            this.Load -= this.FormResultTip_Load;
            this.Click -= this.FormResultTip_Click;
            this.labelTip.DoubleClick -= this.labelTip_DoubleClick;

            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.TopMost = false;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Text = "提示";
            this.btnClose.Visible = false;

            this.buttonOK = new Button { Text = "确定", Size = new Size(75, 25) };
            this.buttonCancel = new Button { Text = "取消", Size = new Size(75, 25) };
            this.buttonOK.Click += (s, e) => { isOK = true; Close(); };
            this.buttonCancel.Click += (s, e) => { isOK = false; Close(); };
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.Load += this.MessageDialog_Load;
        }

        /// <summary>
        /// 对话框显示的信息
        /// </summary>
        public string Messages { get; set; }

        /// <summary>
        /// 是否显示"取消"按钮
        /// </summary>
        public bool isShowCancel { get; set; }

        /// <summary>
        /// 是否按了"确定"
        /// </summary>
        public bool isOK { get; set; }

        private void MessageDialog_Load(object sender, EventArgs e)
        {
            // Reset on every load, so closing by anything other than OK leaves isOK false.
            this.isOK = false;
            this.ClientSize = new Size(320, 120);
            this.labelTip.AutoSize = false;
            this.labelTip.Location = new Point(12, 12);
            this.labelTip.Size = new Size(296, 60);
            this.labelTip.TextAlign = ContentAlignment.MiddleCenter;
            this.labelTip.Text = this.Messages;
            this.buttonCancel.Visible = this.isShowCancel;
            // The buttons are 75 wide in a 320-wide client. With Cancel, OK spans 72-147 and
            // Cancel 172-247; alone, OK spans 122-197, so both layouts centre near 160.
            this.buttonOK.Location = this.isShowCancel ? new Point(72, 84) : new Point(122, 84);
            this.buttonCancel.Location = new Point(172, 84);
        }
    }
}
