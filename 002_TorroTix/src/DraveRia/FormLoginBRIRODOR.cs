/*
 * Shows a borderless, round-cornered login window that fills its fields from a saved name and
 * password and sends the entered credentials through RestApi. On success it stores the reply in
 * the static m_user, which LoginUser returns. Keystroke filters and placeholder labels shape the
 * two text boxes. The OK handler tries the login up to three times and can save the encrypted
 * password. It also reports the login state with the returned access token, and it closes the form
 * only when a login succeeds. RestApi has to be assigned before OK, the forgot-password link or
 * the register link is used, since each of those dereferences it.
 */
using System;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Windows.Forms;

using TalteNix;
using TalteNix.Commands.Login;
using BRIRODORFamilyInterFace;

namespace DraveRia
{
    /// <summary>
    /// 程序拷贝完成登入窗口
    /// </summary>
    public class FormLoginBRIRODOR : Form
    {
        /// <summary>
        /// Shared REST client; the caller sets it, and the register form receives this same
        /// instance.
        /// </summary>
        public BRIRODORFamilyRest RestApi;
        /// <summary>
        /// 返回登录值
        /// </summary>
        public ELogin LoginUser
        {
            get
            {
                // Reads a static field, so it returns the reply of the last successful login made
                // by any instance, and it stays at its default until one succeeds.
                return m_user;
            }
        }

        /// <summary>
        /// 传入登录名
        /// </summary>
        public string LoginName { private get; set; } = "";

        /// <summary>
        /// 传入登录密码
        /// </summary>
        public string PassWord { private get; set; } = "";

        /// <summary>
        /// 运行类型
        /// </summary>
        public int RunType { private get; set; }

        /// <summary>
        /// 返回登录用户
        /// </summary>
        public static ELogin m_user;

        /// <summary>
        /// 通用授权密钥
        /// </summary>
        public static string CommonLibKey_PwdKey;

        /// <summary>
        /// 企业版授权密钥
        /// </summary>
        public static string EntLibKey_PwdKey;

        public FormLoginBRIRODOR()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 启动登录窗口时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormLoginBRIRODOR_Load(object sender, EventArgs e)
        {
            var tempLocalRegister = BRIRODORFileFunction.LoadReadRegister_XMLFile();
            // Values the caller put into LoginName and PassWord before showing the form are
            // overwritten here by the saved record.
            LoginName = tempLocalRegister.RegName;
            // Loads the name and password saved by a remembered login into LoginName and PassWord and the text boxes.
            PassWord = BRIRODORFileFunction.TextDecrypt(tempLocalRegister.PassWord);
            textBox_User.Text = LoginName;
            textBox_Password.Text = PassWord;
            Version ver = TestBitFunCall.BitAnswerVersion2();

            // Uses the form's Width and Height at load time; with the borderless 360×360 client
            // size set in InitializeComponent, the clip becomes a 360×360 rounded square, and a
            // later resize keeps this shape.
            Region = SetWindowRegion(10, 10, 10, 10);
            textBox_User.Focus();
        }

        /// <summary>
        /// 通过调整四个角落的圆角度来设置窗体的不规则形状
        /// </summary>
        /// <param name="width0">左上角圆角度</param>
        /// <param name="height0">左下角圆角度</param>
        /// <param name="width1">右上角圆角度</param>
        /// <param name="height1">右下角圆角度</param>
        /// <returns></returns>
        public Region SetWindowRegion(int width0, int height0, int width1, int height1)
        {
            // Only width0 sets the radius of the four corners of the main outline, while width1
            // adds one more quarter arc at the top right.
            GraphicsPath path = new GraphicsPath();
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            path = GetRoundedRectPath(rect, width0);
            // For a 360-pixel-wide form with width1 = 10, this arc lies in the 10×10 square at
            // (350, 0) and starts a new figure after the one closed in GetRoundedRectPath.
            path.AddArc(this.Width - width1, 0, width1, width1, 270F, 90F);
            Region region = new Region(path);
            return region;
        }

        /// <summary>
        /// 通过调整窗体四个角落的圆角度来设置窗体的不规则形状
        /// </summary>
        /// <param name="rect">窗体区域</param>
        /// <param name="diameter">窗体的不规则角度</param>
        /// <returns></returns>
        private GraphicsPath GetRoundedRectPath(Rectangle rect, int diameter)
        {
            // Each corner arc is drawn in a square twice the given value, so the value acts as a
            // radius. With diameter 10 on a 360×360 rectangle, the squares are 20×20 at (0,0),
            // (340,0), (340,340) and (0,340).
            int arcRectWidth = diameter * 2;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(arcRectWidth, arcRectWidth));
            GraphicsPath path = new GraphicsPath();
            //路径轨迹
            path.AddArc(arcRect, 180, 90);
            // Only X or Y moves between calls, so one square walks around the four corners without
            // being rebuilt.
            arcRect.X = rect.Right - diameter * 2;
            path.AddArc(arcRect, 270, 90);
            arcRect.Y = rect.Bottom - diameter * 2;
            path.AddArc(arcRect, 0, 90);
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// 用户名鼠标点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxUser_MouseClick(object sender, MouseEventArgs e)
        {
            // The placeholder label was added to the panel before the text box, so it lies on top
            // of it; clicks on the label are routed here to give the box focus.
            textBox_User.Focus();
        }

        /// <summary>
        /// 用户名文本变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxUser_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty, so the placeholder reappears over it.
            label_user.Visible = (textBox_User.Text.Trim() == "");
        }

        /// <summary>
        /// 用户名按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_User_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Net effect: printable ASCII 0x20–0x7E passes, plus anything char.IsDigit accepts,
            // which includes non-ASCII Unicode digits, plus control characters such as Backspace.
            // Any other key is replaced by '\0' and dropped.
            bool isFuHao = e.KeyChar >= 0x20 && e.KeyChar < 0x7F;
            bool isLetter = e.KeyChar >= 'a' && e.KeyChar <= 'z' || e.KeyChar >= 'A' && e.KeyChar <= 'Z';
            bool isNumber = char.IsDigit(e.KeyChar);
            bool isControl = isFuHao && !isNumber && !isLetter;
            bool isPass = isLetter || isNumber || isControl || char.IsControl(e.KeyChar);
            e.KeyChar = isPass ? e.KeyChar : '\0';
        }

        /// <summary>
        /// 用户密码按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_Password_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts the same set as the user-name box: printable ASCII 0x20–0x7E plus anything
            // char.IsDigit accepts, plus control characters.
            bool isFuHao = e.KeyChar >= 0x20 && e.KeyChar < 0x7F;
            bool isLetter = e.KeyChar >= 'a' && e.KeyChar <= 'z' || e.KeyChar >= 'A' && e.KeyChar <= 'Z';
            bool isNumber = char.IsDigit(e.KeyChar);
            bool isPass = isFuHao || isLetter || isNumber || char.IsControl(e.KeyChar);
            e.KeyChar = isPass ? e.KeyChar : '\0';
        }

        /// <summary>
        /// 密码的鼠标按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxPassword_MouseClick(object sender, MouseEventArgs e)
        {
            textBox_Password.Focus();
        }

        /// <summary>
        /// 密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            label_password.Visible = (textBox_Password.Text.Trim() == "");
        }

        /// <summary>
        /// 悬浮触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureClose_MouseHover(object sender, EventArgs e)
        {
            PictureBox pc = sender as PictureBox;
        }

        /// <summary>
        /// 离开触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureClose_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pc = sender as PictureBox;
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 按钮单击确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Ok_Click(object sender, EventArgs e)
        {
            // Both values are trimmed, so leading or trailing spaces in a password are never sent
            // or saved.
            string username = textBox_User.Text.Trim();
            string password = textBox_Password.Text.Trim();
            bool isReMberPwd = checkBox_RemberPassWord.Checked;
            if (username == "" || password == "")
            {
                MessageBox.Show(" 读取登录信息时,失败\n 请检查登录用户名和密码是否正确.",
                    "程序登录", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox_User.Focus();
                return;
            }
            // Names of 20 or more characters after trimming end the click here, with no request
            // and no message.
            if (textBox_User.Text.Trim().Length >= 20)
            {
                return;
            }
            bool enableRestFlag = false;
            string message = "登录失败,请尝试重启计算机!";
            // Up to three PostLogin calls are made with the same credentials, and the loop stops
            // at the first reply whose Code is 0. A wrong password is therefore sent three times
            // before the message appears.
            int sumTryCount = 3; int tryCount = 0;
            while (enableRestFlag == false && tryCount < sumTryCount)
            {
                ELogin elogin = RestApi.PostLogin(RestApi.RestUrl, username, password, "");
                if (elogin.Code == 0)
                {
                    enableRestFlag = true;
                    checkBox_RemberPassWord.Checked = isReMberPwd;
                    // Only a checked box writes the record, storing the password through
                    // TextEncrypt, which Load and the forgot-password handler reverse with
                    // TextDecrypt. An unchecked box leaves any earlier saved record as it is.
                    if (isReMberPwd == true)
                    {
                        BRIRODORFileFunction.SaveWriteRegister_XMLFile(new BRIRODORRegister()
                        {
                            RegName = username,
                            PassWord = BRIRODORFileFunction.TextEncrypt(password),
                        });
                    }
                    // Stored in the static field that LoginUser returns, so the caller can read it
                    // after the dialog closes.
                    m_user = elogin;

                    ELoginState loginState = new ELoginState()
                    {
                        Name = username,
                        MacCode = elogin.Hard_id.MacCode,
                        Mac模块号 = elogin.Hard_id.Mac标识,
                    };

                    // Reports the login state using the access token from this same reply; the
                    // call's result is not checked.
                    RestApi.PostUpdateLoginState(RestApi.RestUrl, loginState, elogin.AccessToken);

                    message = $"用户名:{elogin.Username} 登录成功!";
                }
                else
                {
                    // Codes not listed leave message unchanged, so it keeps either the default
                    // text or the text set by an earlier attempt.
                    if (elogin.Code == 1001) message = "用户名不存在"; 
                    else if (elogin.Code == 1002) message = "密码错误";
                    else if (elogin.Code == 1003) message = "用户名被锁定";
                    else if (elogin.Code == 1004) message = "已达最大可登录数";
                    else if (elogin.Code == 1005) message = "登录数用扣费项启用购买了";
                    else if (elogin.Code == 1013) message = "用户名或授权码为空";
                    else if (elogin.Code == 2001) message = "该设备已与其他账户绑定,请先恢复后再登录";
                }
                tryCount++;
            }

            // Shown once, after the loop, with the user name as caption; after a failure the form
            // stays open for another try.
            MessageBox.Show(message, username, MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (enableRestFlag == true)
                Close();
        }

        /// <summary>
        /// 进入注册界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelReg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The register form gets the same RestApi, and this form closes as soon as that dialog
            // returns, whatever its result.
            FormRegID regid = new FormRegID
            {
                RestApi = this.RestApi
            };
            regid.ShowDialog();
            this.Close();
        }

        /// <summary>
        /// 确认忘记密码窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelForget_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog gets the REST URL and the current trimmed user name. On OK the saved
            // record is read again exactly as in Load, replacing both boxes.
            FormRegForget registerFor = new FormRegForget(RestApi.RestUrl)
            {
                txtRegName = { Text = textBox_User.Text.Trim() }
            };
            if (registerFor.ShowDialog() == DialogResult.OK)
            {
                var tempLocalRegister = BRIRODORFileFunction.LoadReadRegister_XMLFile();
                LoginName = tempLocalRegister.RegName;
                PassWord = BRIRODORFileFunction.TextDecrypt(tempLocalRegister.PassWord);
                textBox_User.Text = LoginName;
                textBox_Password.Text = PassWord;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer pattern: the component container is disposed only on an explicit
            // Dispose, not when called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// AcceptButton makes Enter run button_Ok_Click. With no window border, pictureBox2 in the
        /// top-right corner acts as the close button, and linkLabelChangePhone is added but hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Ok = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_password = new System.Windows.Forms.PictureBox();
            this.checkBox_RemberPassWord = new System.Windows.Forms.CheckBox();
            this.label_password = new System.Windows.Forms.Label();
            this.label_user = new System.Windows.Forms.Label();
            this.pictureBox_user = new System.Windows.Forms.PictureBox();
            this.panel_user = new System.Windows.Forms.Panel();
            this.textBox_User = new System.Windows.Forms.TextBox();
            this.panel_passWord = new System.Windows.Forms.Panel();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.linkLabelReg = new System.Windows.Forms.LinkLabel();
            this.linkLabelForget = new System.Windows.Forms.LinkLabel();
            this.linkLabelChangePhone = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_password)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_user)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.panel_user.SuspendLayout();
            this.panel_passWord.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(125)))), ((int)(((byte)(210)))));
            this.pictureBox4.Location = new System.Drawing.Point(0, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(360, 110);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4.TabIndex = 0;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Location = new System.Drawing.Point(330, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.buttonClose_Click);
            this.pictureBox2.MouseLeave += new System.EventHandler(this.pictureClose_MouseLeave);
            this.pictureBox2.MouseHover += new System.EventHandler(this.pictureClose_MouseHover);
            // 
            // panel_user
            // 
            this.panel_user.BackColor = System.Drawing.Color.White;
            this.panel_user.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_user.Controls.Add(this.label_user);
            this.panel_user.Controls.Add(this.textBox_User);
            this.panel_user.Controls.Add(this.pictureBox_user);
            this.panel_user.Location = new System.Drawing.Point(40, 140);
            this.panel_user.Name = "panel_user";
            this.panel_user.Size = new System.Drawing.Size(280, 36);
            this.panel_user.TabIndex = 2;
            // 
            // pictureBox_user
            // 
            this.pictureBox_user.Location = new System.Drawing.Point(6, 6);
            this.pictureBox_user.Name = "pictureBox_user";
            this.pictureBox_user.Size = new System.Drawing.Size(22, 22);
            this.pictureBox_user.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_user.TabIndex = 0;
            this.pictureBox_user.TabStop = false;
            // 
            // label_user
            // 
            this.label_user.AutoSize = true;
            this.label_user.BackColor = System.Drawing.Color.White;
            this.label_user.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.label_user.ForeColor = System.Drawing.Color.DarkGray;
            this.label_user.Location = new System.Drawing.Point(36, 10);
            this.label_user.Name = "label_user";
            this.label_user.Size = new System.Drawing.Size(77, 12);
            this.label_user.TabIndex = 2;
            this.label_user.Text = "请输入用户名";
            this.label_user.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxUser_MouseClick);
            // 
            // textBox_User
            // 
            this.textBox_User.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_User.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.textBox_User.Location = new System.Drawing.Point(34, 7);
            this.textBox_User.Name = "textBox_User";
            this.textBox_User.Size = new System.Drawing.Size(236, 19);
            this.textBox_User.TabIndex = 1;
            this.textBox_User.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxUser_MouseClick);
            this.textBox_User.TextChanged += new System.EventHandler(this.textBoxUser_TextChanged);
            this.textBox_User.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_User_KeyPress);
            // 
            // panel_passWord
            // 
            this.panel_passWord.BackColor = System.Drawing.Color.White;
            this.panel_passWord.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_passWord.Controls.Add(this.label_password);
            this.panel_passWord.Controls.Add(this.textBox_Password);
            this.panel_passWord.Controls.Add(this.pictureBox_password);
            this.panel_passWord.Location = new System.Drawing.Point(40, 192);
            this.panel_passWord.Name = "panel_passWord";
            this.panel_passWord.Size = new System.Drawing.Size(280, 36);
            this.panel_passWord.TabIndex = 3;
            // 
            // pictureBox_password
            // 
            this.pictureBox_password.Location = new System.Drawing.Point(6, 6);
            this.pictureBox_password.Name = "pictureBox_password";
            this.pictureBox_password.Size = new System.Drawing.Size(22, 22);
            this.pictureBox_password.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_password.TabIndex = 0;
            this.pictureBox_password.TabStop = false;
            // 
            // label_password
            // 
            this.label_password.AutoSize = true;
            this.label_password.BackColor = System.Drawing.Color.White;
            this.label_password.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.label_password.ForeColor = System.Drawing.Color.DarkGray;
            this.label_password.Location = new System.Drawing.Point(36, 10);
            this.label_password.Name = "label_password";
            this.label_password.Size = new System.Drawing.Size(65, 12);
            this.label_password.TabIndex = 2;
            this.label_password.Text = "请输入密码";
            this.label_password.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxPassword_MouseClick);
            // 
            // textBox_Password
            // 
            this.textBox_Password.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Password.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.textBox_Password.Location = new System.Drawing.Point(34, 7);
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.PasswordChar = '*';
            this.textBox_Password.Size = new System.Drawing.Size(236, 19);
            this.textBox_Password.TabIndex = 1;
            this.textBox_Password.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxPassword_MouseClick);
            this.textBox_Password.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            this.textBox_Password.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Password_KeyPress);
            // 
            // checkBox_RemberPassWord
            // 
            this.checkBox_RemberPassWord.AutoSize = true;
            this.checkBox_RemberPassWord.Location = new System.Drawing.Point(40, 242);
            this.checkBox_RemberPassWord.Name = "checkBox_RemberPassWord";
            this.checkBox_RemberPassWord.Size = new System.Drawing.Size(72, 16);
            this.checkBox_RemberPassWord.TabIndex = 4;
            this.checkBox_RemberPassWord.Text = "记住密码";
            this.checkBox_RemberPassWord.UseVisualStyleBackColor = true;
            // 
            // linkLabelForget
            // 
            this.linkLabelForget.AutoSize = true;
            this.linkLabelForget.Location = new System.Drawing.Point(264, 244);
            this.linkLabelForget.Name = "linkLabelForget";
            this.linkLabelForget.Size = new System.Drawing.Size(53, 12);
            this.linkLabelForget.TabIndex = 5;
            this.linkLabelForget.TabStop = true;
            this.linkLabelForget.Text = "忘记密码";
            this.linkLabelForget.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelForget_LinkClicked);
            // 
            // button_Ok
            // 
            this.button_Ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(125)))), ((int)(((byte)(210)))));
            this.button_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Ok.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.button_Ok.ForeColor = System.Drawing.Color.White;
            this.button_Ok.Location = new System.Drawing.Point(40, 272);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(280, 38);
            this.button_Ok.TabIndex = 6;
            this.button_Ok.Text = "登 录";
            this.button_Ok.UseVisualStyleBackColor = false;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // 
            // linkLabelReg
            // 
            this.linkLabelReg.AutoSize = true;
            this.linkLabelReg.Location = new System.Drawing.Point(40, 326);
            this.linkLabelReg.Name = "linkLabelReg";
            this.linkLabelReg.Size = new System.Drawing.Size(53, 12);
            this.linkLabelReg.TabIndex = 7;
            this.linkLabelReg.TabStop = true;
            this.linkLabelReg.Text = "注册账号";
            this.linkLabelReg.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelReg_LinkClicked);
            // 
            // linkLabelChangePhone
            // 
            this.linkLabelChangePhone.AutoSize = true;
            this.linkLabelChangePhone.Location = new System.Drawing.Point(252, 326);
            this.linkLabelChangePhone.Name = "linkLabelChangePhone";
            this.linkLabelChangePhone.Size = new System.Drawing.Size(65, 12);
            this.linkLabelChangePhone.TabIndex = 8;
            this.linkLabelChangePhone.TabStop = true;
            this.linkLabelChangePhone.Text = "修改手机号";
            this.linkLabelChangePhone.Visible = false;
            // 
            // FormLoginBRIRODOR
            // 
            this.AcceptButton = this.button_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 360);
            this.Controls.Add(this.linkLabelChangePhone);
            this.Controls.Add(this.linkLabelReg);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.linkLabelForget);
            this.Controls.Add(this.checkBox_RemberPassWord);
            this.Controls.Add(this.panel_passWord);
            this.Controls.Add(this.panel_user);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormLoginBRIRODOR";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "程序登录";
            this.Load += new System.EventHandler(this.FormLoginBRIRODOR_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_password)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_user)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.panel_user.ResumeLayout(false);
            this.panel_user.PerformLayout();
            this.panel_passWord.ResumeLayout(false);
            this.panel_passWord.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox_password;
        private System.Windows.Forms.CheckBox checkBox_RemberPassWord;
        private System.Windows.Forms.Label label_password;
        private System.Windows.Forms.Label label_user;
        private System.Windows.Forms.PictureBox pictureBox_user;
        private System.Windows.Forms.Panel panel_user;
        private System.Windows.Forms.Panel panel_passWord;
        private System.Windows.Forms.TextBox textBox_User;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.LinkLabel linkLabelReg;
        private System.Windows.Forms.LinkLabel linkLabelForget;
        private System.Windows.Forms.LinkLabel linkLabelChangePhone;
    }
}
