/*
 * Shows a borderless, topmost result bar over the active Revit view and hides it again after a set
 * time. On Load, SizeSetting picks the screen under the cursor and the active view's window to
 * place the bar and choose its height. ChangeBarColor maps the ResultType to background and text
 * colours, and the font is shrunk until the text fits. timer1 polls and hides the bar once the
 * display time has passed since Load. Showing and hiding only toggle visibility; the form is never
 * closed. ShowForm hides the bar recorded in the static gPromptForm before showing this one.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace CalreRen
{
    public partial class FormResultTip : Form
    {
        /// <summary>
        /// The UI document is used by SizeSetting to find the active view's window.
        /// </summary>
        public UIDocument mUiDoc;
        public UIApplication mUiApp;
        /// <summary>
        /// Set at the end of Load; timer1_Tick measures the display time from this moment.
        /// </summary>
        private DateTime mDTStart;

        /// <summary>
        /// When false, timer1 ticks are ignored and the bar stays until it is clicked or closed.
        /// </summary>
        public bool mbCloseAutomatically;//是否自动关闭

        /// <summary>
        /// Static; every SizeSetting call overwrites it with the bar's top edge in screen pixels.
        /// </summary>
        public static int promptBarOnTop = 0;

        static private IntPtr statusBarHandle = new IntPtr();

        /// <summary>
        /// The bar last passed through ShowForm; the next ShowForm hides it first.
        /// </summary>
        public static FormResultTip gPromptForm = null;


        [DllImport("user32.dll", EntryPoint = "SetActiveWindow")]
        public static extern IntPtr SetActiveWindow(IntPtr hwnd);

        // 修改标题栏窗口宽度
        public static int viewToolbarWidth;

        /// <summary>
        /// Static and shared by all instances. Every constructor resets it to 35 and SizeSetting
        /// may lower it to 20, so building a new bar changes the value any other bar reads.
        /// </summary>
        public static int mBarHeight;

        // 是否更新Form提示显示
        public bool syncRevitPrompt;

        /// <summary>
        /// Filled by ChangeBarColor. Constructor 2 presets it for Custom bars; otherwise it starts
        /// empty.
        /// </summary>
        private System.Drawing.Color mBarBKColor;
        private System.Drawing.Color mBarFontColor;

        // 提示结果类型
        public ResultType mRT;

        // 提示条位置与大小
        private double formTop;
        /// <summary>
        /// Computed by SizeSetting and cast to int when applied on Load.
        /// </summary>
        private double formLeft;
        private double formWidth;
        private double formHeight;

        /// <summary>
        /// 【构造函数】
        /// </summary>
        /// <param name="tipText">在状态栏显示的信息</param>
        /// <param name="uiDoc">uiDoc</param>
        /// <param name="rt">颜色代表事情处理或操作的成功和失败</param>
        /// <param name="displayLife">表示提示栏显示的时间长短，单位为ms</param>
        public FormResultTip(string tipText, UIDocument uiDoc, ResultType rt = ResultType.Succeed, int displayLife = 4000)
        {
            InitializeComponent();

            // 是否自动关闭
            this.mbCloseAutomatically = true;

            this.mRT = rt;
            this.TipText = tipText;
            this.mUiDoc = uiDoc;
            // uiDoc is dereferenced here, so a null document throws during construction.
            this.mUiApp = uiDoc.Application;

            // If displayLife is 0 or less, the interval set below falls back to 4000 ms.
            mBarHeight = 35;

            this.syncRevitPrompt = false;//默认不更新Form提示显示
            // 设置显示长短
            this.timer1.Interval = displayLife > 0 ? displayLife : 4000;
        }

        /// <summary>
        /// 【构造函数2】
        /// </summary>
        /// <param name="tipText"></param>
        /// <param name="uiDoc"></param>
        /// <param name="backGroundColor"></param>
        public FormResultTip(string tipText, UIDocument uiDoc, System.Drawing.Color backGroundColor)
        {
            InitializeComponent();

            this.syncRevitPrompt = false;//默认不更新Form提示显示

            // 是否自动关闭
            this.mbCloseAutomatically = false;

            // With Custom, ChangeBarColor keeps backGroundColor and falls back to Olive only if
            // that colour is empty.
            this.mRT = ResultType.Custom;
            this.TipText = tipText;
            this.mUiDoc = uiDoc;
            this.mUiApp = uiDoc.Application;
            this.mBarBKColor = backGroundColor;
            // Auto-close is off, so the 500 ms interval below only makes timer1 tick; timer1_Tick
            // returns at once.
            mBarHeight = 35;

            // 设置显示长短
            this.timer1.Interval = 500;
        }

        /// <summary>
        /// 【构造函数3】
        /// </summary>
        /// <param name="tipText">在状态栏显示的信息</param>
        public FormResultTip(string tipText)
        {
            InitializeComponent();

            this.syncRevitPrompt = false;//默认不更新Form提示显示

            // 是否自动关闭
            this.mbCloseAutomatically = true;

            this.mRT = ResultType.Succeed;
            this.TipText = tipText;
            // The document comes from MyRevitBase.MyBaseapp instead of a parameter. If that
            // document is null, SizeSetting throws on Load when it reads ActiveView.
            this.mUiDoc = MyRevitBase.MyBaseapp.uidoc;
            this.mUiApp = MyRevitBase.MyBaseapp.uiapp;

            mBarHeight = 35;

            // 设置显示长短
            this.timer1.Interval = 4000;
        }

        /// <summary>
        /// 在状态栏显示的信息
        /// </summary>
        public string TipText { get; set; }

        /// <summary>
        /// 【Form提示加载后事件】
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormResultTip_Load(object sender, EventArgs e)
        {
            // 计算提示条的位置和大小
            SizeSetting();
            // 设置提示条颜色
            ChangeBarColor();

            // Geometry is applied only after both SizeSetting and ChangeBarColor have run. The
            // height is the bar height (35 or 20), not the height of the view.
            this.Left = (int)formLeft;
            this.Top = (int)formTop;
            this.Width = (int)formWidth;
            this.Height = (int)formHeight;
            this.BackColor = this.mBarBKColor;
            this.labelTip.ForeColor = this.mBarFontColor;

            // 按提示条宽度缩小字号
            float fontSize5 = this.Height * 0.5f;
            // The font starts at half the bar height in pixels and drops by 0.1 until the text
            // fits within the width minus 30 or reaches 6. A 35 px bar starts at 17.5 px, and on a
            // 640 px bar the text must measure at most 610 px.
            Graphics g = this.CreateGraphics();

            while (fontSize5 > 6f && g.MeasureString(this.TipText, new Font(this.labelTip.Font.FontFamily, fontSize5, GraphicsUnit.Pixel)
                ).Width > this.Width - 30)
                fontSize5 -= 0.1f;
            g.Dispose();

            this.labelTip.Font = new Font(this.labelTip.Font.FontFamily, fontSize5, GraphicsUnit.Pixel);
            this.labelTip.Text = this.TipText;
            // labelTip is AutoSize, so its height already reflects the new font when it is centred
            // vertically.
            this.labelTip.Top = (this.Height - this.labelTip.Height) / 2;

            btnClose.Size = new Size(20, 20);
            // The close button sits 5 px from the right edge. On a 35 px bar its Y is (35-20)/2 =
            // 7.
            btnClose.Location = new Point(this.Width - 25, (this.Height - 20) / 2);//在状态栏右侧显示
            btnClose.ForeColor = this.mBarFontColor;
            // Hover and press colours equal the background so the flat button does not flash.
            btnClose.FlatAppearance.MouseDownBackColor = this.mBarBKColor;
            btnClose.FlatAppearance.MouseOverBackColor = this.mBarBKColor;

            // 开始计时
            this.mDTStart = DateTime.Now;
            // timer1 first ticks about one Interval after this call. If elapsed time is still just
            // under Interval, the bar hides on the following tick.
            this.timer1.Start();
        }

        /// <summary>
        /// 改变状态栏的颜色及字体颜色
        /// 因为通过预定义的方式不能设置透明，其Alpha值均为255
        /// </summary>
        public void ChangeBarColor()
        {
            // Each listed ResultType gets a fixed background and text colour. Any other value
            // throws, and the exception surfaces from Load.
            switch (mRT)
            {
                case ResultType.NoSelection:
                case ResultType.NoTarget:
                    mBarBKColor = Color.Gray;
                    mBarFontColor = Color.Black;
                    break;

                case ResultType.NotApplicable:
                    mBarBKColor = Color.Red;
                    mBarFontColor = Color.White;
                    break;

                case ResultType.Succeed:
                    mBarBKColor = Color.FromArgb(55, 202, 147); // The origin color is 0, 213, 86
                    mBarFontColor = Color.White;
                    break;

                case ResultType.Fail:
                    mBarBKColor = Color.FromArgb(250, 178, 151); // The origin color is FFA07A changed to salmon
                    mBarFontColor = Color.White;
                    break;

                case ResultType.NoNewType:
                    mBarBKColor = Color.Gray;
                    mBarFontColor = Color.White;
                    break;

                case ResultType.OtherIdea:
                    mBarBKColor = Color.Green;
                    mBarFontColor = Color.White;
                    break;

                case ResultType.Cancel:
                    mBarBKColor = Color.Gray;
                    mBarFontColor = Color.White;
                    break;

                case ResultType.Custom:
                    // 使用构造函数传入的背景色
                    if (mBarBKColor.IsEmpty)
                    {
                        // Olive is used only when no colour was passed to the constructor.
                        mBarBKColor = Color.Olive;
                    }
                    mBarFontColor = Color.White;
                    break;

                case ResultType.Info:
                    mBarBKColor = Color.White;
                    mBarFontColor = Color.Gray;
                    break;

                default:
                    throw new Exception("意外的Bar类型");
            }
        }


        /// <summary>
        /// 更改Form大小的方法
        /// </summary>
        private void SizeSetting()
        {
            // Only the cursor's X is compared. The last screen in AllScreens whose working area
            // spans that X wins, and the primary screen is kept if none matches.
            int mouseX = System.Windows.Forms.Cursor.Position.X;
            System.Windows.Forms.Screen desktopWindow = Screen.PrimaryScreen;

            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                if (mouseX >= Screen.AllScreens[i].WorkingArea.Left && mouseX <= Screen.AllScreens[i].WorkingArea.Right)
                {
                    desktopWindow = Screen.AllScreens[i];
                }
            }

            //获取RevitUI应用的视图窗口左上和右下的位置坐标
            //缺点：该方法获取的视图窗口范围与“关闭隐藏对象”工具的识别范围不相符
            UIView myview = null;
            Autodesk.Revit.DB.View activeView = mUiDoc.ActiveView;
            // Finds the UIView whose ViewId matches the active view. It stays null when there is
            // no active view or when that view is not among the open UI views.
            foreach (UIView uiview in mUiDoc.GetOpenUIViews())
            {
                if (activeView != null && uiview.ViewId == activeView.Id)//GetOpenUIViews()会返回众多View
                {
                    myview = uiview;//获取该View
                }
            }

            bool haveMyview = true;//待选视图窗口，如明细表、表格视图嵌入，不在项目视图中

            if (myview == null)
            {
                haveMyview = false;
            }

            System.Drawing.Rectangle window_rect = desktopWindow.WorkingArea;
            // Fallback rectangle: the chosen screen's working area cut to a third of its width. A
            // 1920 px wide area gives 640.
            window_rect.Width = (int)(desktopWindow.WorkingArea.Width / 3.0);

            //以提示条框为参照，将bar放置个视图框的左上方
            if (haveMyview == true)
            {
                Autodesk.Revit.DB.Rectangle viewRect = myview.GetWindowRectangle();
                // The view window is used only on the primary screen and only when it lies wholly
                // inside the working area; in every other case the fallback stays.
                if (desktopWindow == Screen.PrimaryScreen
                    && viewRect.Left >= desktopWindow.WorkingArea.Left
                    && viewRect.Top >= desktopWindow.WorkingArea.Top
                    && viewRect.Right <= desktopWindow.WorkingArea.Right
                    && viewRect.Bottom <= desktopWindow.WorkingArea.Bottom)
                {
                    // Revit's edge coordinates become a size. Left 100 and Right 1500 give a width
                    // of 1400.
                    window_rect = new System.Drawing.Rectangle(viewRect.Left, viewRect.Top, viewRect.Right - viewRect.Left, viewRect.Bottom - viewRect.Top);
                }
            }

            //设置阈值： 如果提示框总高度小于300，重新设置为300
            if (window_rect.Height < 300)
            {
                // Heights under 300 are raised to 300. This only affects the choice of bar height
                // below.
                window_rect.Height = 300;
            }

            //设置阈值： 如果提示条框的高度不足500，将状态栏高度调整为20
            if (window_rect.Height < 500)
            {
                // A view under 500 px tall, such as 450, gets a 20 px bar. An 800 px view keeps
                // the 35 set by the constructor.
                mBarHeight = 20;
            }

            formLeft = window_rect.Left;
            formTop = window_rect.Top;
            formWidth = window_rect.Width;
            // The form is only as tall as the bar; window_rect's height serves only to choose
            // between 35 and 20.
            formHeight = mBarHeight;

            promptBarOnTop = window_rect.Top;
        }



        /// <summary>
        /// 窗体大小改变时重新居中文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormResultTip_Resize(object sender, EventArgs e)
        {
            labelTip_Resize(sender, e);
        }

        /// <summary>
        /// 自定义的label属性
        /// 放在窗体的中间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelTip_Resize(object sender, EventArgs e)
        {
            int textStartX = 0;
            // A rough count of characters per line is the form width over the font size, minus 10.
            // With 640 / 17.5 this gives 36 - 10 = 26. Shorter text is centred and longer text
            // starts at X 0.
            int fontWidth = (int)(labelTip.Parent.Width / labelTip.Font.Size) - 10;  //一行能显示的字符数
            if (this.labelTip.Text.Length < fontWidth)
            {
                textStartX = (this.labelTip.Parent.Width - labelTip.Width) / 2;
            }
            this.labelTip.Location = new System.Drawing.Point(textStartX, labelTip.Location.Y);
        }

        /// <summary>
        /// 单击，会通过 MouseEventArgs类型参数获取鼠标按键；
        /// 作用：单击Form窗口其他区域，聚焦会跑回Revit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormResultTip_Click(object sender, EventArgs e)
        {
            // Clicks on a hidden bar are ignored; a left click hides the bar.
            if (!this.IsVisible()) return;

            //类型转换
            MouseEventArgs ev = (MouseEventArgs)e;
            if (ev.Button == System.Windows.Forms.MouseButtons.Left)
            {
                CloseForm();
            }
        }

        /// <summary>
        /// 双击关闭Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelTip_DoubleClick(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// 显示Form
        /// </summary>
        public void ShowForm()
        {
            // The previous bar is hidden even when it is this one. Invoke needs this form's handle
            // to exist, so ShowForm only works after the form has been created.
            FormResultTip.gPromptForm?.CloseForm();
            this.Invoke(new MethodInvoker(ShowMe));
            FormResultTip.gPromptForm = this;
        }

        /// <summary>
        /// 关闭Form
        /// </summary>
        public void CloseForm()
        {
            // A call from another thread is marshalled to the UI thread. The form is only hidden;
            // it is not closed or disposed.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(HideMe));
            }
            else
            {
                HideMe();
            }
        }

        /// <summary>
        /// 当显示提示框后的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormResultTip_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 提示条框自动关闭的计时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // timer1 keeps ticking for bars that do not auto-close; each tick returns here.
            if (mbCloseAutomatically == false)
            {
                return;
            }

            if (!this.IsVisible()) { return; }

            // Want to close bar ?
            int time = (int)(DateTime.Now - mDTStart).TotalMilliseconds;

            // Interval doubles as the display duration. With 4000, the bar stays until at least
            // 4000 ms after Load.
            if (time < timer1.Interval) return;//显示时长未到

            try
            {
                CloseForm();
                // timer1 is stopped only here and Load runs once, so a bar shown again later
                // through ShowForm is not auto-hidden unless timer1 is started anew.
                timer1.Stop();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 跟Form提示状态同步计时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerPrompt_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 显示Form提示文字
        /// </summary>
        /// <param name="promptString"></param>
        public void ShowPromptString(string promptString)
        {
            // All three constructors set syncRevitPrompt false, so this does nothing unless a
            // caller sets the public field.
            if (syncRevitPrompt == false)
            {
                return;
            }

            // Line breaks become separators, so "A", NewLine, "B" shows as "A && B" on one line.
            string str = promptString.Replace(System.Environment.NewLine, " && ");
            try
            {
                this.labelTip.Text = str;
                this.ShowForm();
                // The timerPrompt Tick handler in this class is empty.
                this.timerPrompt.Start();
            }
            catch
            {
            }

        }
        /// <summary>
        /// Form提示可视化判断
        /// </summary>
        /// <returns></returns>
        public bool IsVisible()
        {
            // Visibility is read from the label's parent, which is the form itself.
            if (this.labelTip.Parent.Visible == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Form提示显示
        /// </summary>
        public void ShowMe()
        {
            if (this.labelTip.Parent.Visible == false)
                this.labelTip.Parent.Visible = true;
        }

        /// <summary>
        /// Form提示隐藏
        /// </summary>
        public void HideMe()
        {
            // Only Visible is toggled, so the same instance can be shown again through ShowMe.
            if (this.labelTip.Parent.Visible == true)
                this.labelTip.Parent.Visible = false;
        }


        /// <summary>
        /// 【关闭Form提示】
        /// 按钮（btnClose）
        /// 事件（Click）
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelTip = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.timerPrompt = new System.Windows.Forms.Timer(this.components);
            this.btnClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelTip
            // 
            this.labelTip.AutoSize = true;
            this.labelTip.BackColor = System.Drawing.Color.Transparent;
            this.labelTip.Location = new System.Drawing.Point(10, 10);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(0, 12);
            this.labelTip.TabIndex = 0;
            this.labelTip.DoubleClick += new System.EventHandler(this.labelTip_DoubleClick);
            this.labelTip.Resize += new System.EventHandler(this.labelTip_Resize);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 12);
            this.label2.TabIndex = 1;
            this.label2.Visible = false;
            // 
            // timerPrompt
            // 
            this.timerPrompt.Interval = 500;
            this.timerPrompt.Tick += new System.EventHandler(this.timerPrompt_Tick);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(375, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(20, 20);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "×";
            this.toolTip1.SetToolTip(this.btnClose, "关闭");
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 4000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormResultTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 35);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelTip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormResultTip";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormResultTip";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormResultTip_Load);
            this.Shown += new System.EventHandler(this.FormResultTip_Shown);
            this.Click += new System.EventHandler(this.FormResultTip_Click);
            this.Resize += new System.EventHandler(this.FormResultTip_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label labelTip;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer timerPrompt;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer1;
    }

    /// <summary>
    /// RECT keeps the Win32 field order Left, Top, Right, Bottom so GetWindowRect can fill it
    /// through the out parameter.
    /// </summary>
    internal class User32
    {
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        // Methods
        [DllImport("User32.dll", EntryPoint = "GetWindowRect", SetLastError = true)]
        public static extern IntPtr GetWindowRect(IntPtr hWnd, out RECT lpRect);
    }
}
