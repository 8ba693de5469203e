/*
 * Shows a borderless, topmost selection-prompt bar over the active Revit view, placed and
 * font-fitted the same way as the result bar. It has a single colour scheme: the given background
 * or Olive, with white text. Constructor 2 can turn on syncRevitPrompt and timerPrompt. Every 500
 * ms, timerPrompt then rebuilds the text from the active view type, TipText and the current
 * selection, and shows the bar again through ShowPromptString. ShowForm hides the bar recorded in
 * the static gPromptForm unless that bar is this one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.UI;


namespace CalreRen
{
    public class FormSelectTip : Form
    {
        public UIDocument mUiDoc;
        public UIApplication mUiApp;
        /// <summary>
        /// Set at the end of Load; timer1_Tick measures the display time from this moment.
        /// </summary>
        private DateTime mDTStart;

        /// <summary>
        /// When false, timer1 ticks are ignored and the bar stays until it is closed.
        /// </summary>
        public bool mbCloseAutomatically;//是否自动关闭

        /// <summary>
        /// Static; every SizeSetting call overwrites it with the bar's top edge in screen pixels.
        /// </summary>
        public static int promptBarOnTop = 0;

        static private IntPtr statusBarHandle = new IntPtr();

        /// <summary>
        /// The bar last passed through ShowForm, shared by all instances.
        /// </summary>
        public static FormSelectTip gPromptForm = null;


        [DllImport("user32.dll", EntryPoint = "SetActiveWindow")]
        public static extern IntPtr SetActiveWindow(IntPtr hwnd);

        // 修改标题栏窗口宽度
        public static int viewToolbarWidth;

        /// <summary>
        /// Static and shared: each constructor resets it to 35 and SizeSetting may lower it to 20.
        /// </summary>
        public static int mBarHeight;

        // 是否更新Form提示显示
        public bool syncRevitPrompt;

        /// <summary>
        /// Left empty by every constructor except constructor 3; ChangeBarColor then falls back to
        /// Olive.
        /// </summary>
        private System.Drawing.Color mBarBKColor;
        private System.Drawing.Color mBarFontColor;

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
        /// 温馨提示，条框高度（Height）是一个神奇的参数，如果你的条框的height属性赋值为1，则不显示文字
        /// </summary>
        /// <param name="tipText">在状态栏显示的信息</param>
        /// <param name="uiDoc">uiDoc</param>
        public FormSelectTip(string tipText, UIDocument uiDoc)
        {
            InitializeComponent();

            // 是否自动关闭
            this.mbCloseAutomatically = true;

            this.TipText = tipText;
            this.mUiDoc = uiDoc;
            // uiDoc is dereferenced here, so a null document throws during construction.
            this.mUiApp = uiDoc.Application;

            // The 40,000,000 ms interval set below is about 11.1 hours, so in practice this bar
            // stays until it is clicked or closed.
            mBarHeight = 35;

            // 设置显示长短
            this.timer1.Interval = 40000000;
        }

        /// <summary>
        /// 【构造函数2】
        /// 温馨提示，条框高度（Height）是一个神奇的参数，如果你的条框的height属性赋值为1，则不显示文字
        /// </summary>
        /// <param name="tipText">在状态栏显示的信息</param>
        /// <param name="uiDoc">uiDoc</param>
        /// <param name="sync">是否与当前选择同步更新提示</param>
        public FormSelectTip(string tipText, UIDocument uiDoc, bool sync)
        {
            InitializeComponent();

            // When sync is true, timerPrompt is enabled below and its ticks reach
            // ShowPromptString, which acts only while this flag is true. Auto-close is off in this
            // mode.
            this.syncRevitPrompt = sync;
            
            // 是否自动关闭
            this.mbCloseAutomatically = false;

            this.TipText = tipText;
            this.mUiDoc = uiDoc;
            this.mUiApp = uiDoc.Application;
            mBarHeight = 35;

            // 设置显示长短
            this.timer1.Interval = 500;

            // 同步时启动提示计时器
            this.timerPrompt.Enabled = sync;
        }

        /// <summary>
        /// 【构造函数3】
        /// 温馨提示，条框高度（Height）是一个神奇的参数，如果你的条框的height属性赋值为1，则不显示文字
        /// </summary>
        /// <param name="tipText">在状态栏显示的信息</param>
        /// <param name="uiDoc">uiDoc</param>
        /// <param name="backGroundColor"></param>
        public FormSelectTip(string tipText, UIDocument uiDoc, Color backGroundColor)
        {
            InitializeComponent();

            this.syncRevitPrompt = false;//默认不更新Form提示显示

            // 是否自动关闭
            this.mbCloseAutomatically = false;

            this.TipText = tipText;
            this.mUiDoc = uiDoc;
            this.mUiApp = uiDoc.Application;
            // Kept by ChangeBarColor; an empty colour falls back to Olive.
            this.mBarBKColor = backGroundColor;
            mBarHeight = 35;

            // 设置显示长短
            this.timer1.Interval = 500;
        }

        /// <summary>
        /// 【构造函数4】
        /// 温馨提示，条框高度（Height）是一个神奇的参数，如果你的条框的height属性赋值为1，则不显示文字
        /// </summary>
        /// <param name="tipText">在状态栏显示的信息</param>
        public FormSelectTip(string tipText)
        {
            InitializeComponent();

            this.syncRevitPrompt = false;//默认不更新Form提示显示

            // 是否自动关闭
            this.mbCloseAutomatically = true;

            this.TipText = tipText;
            // The document comes from MyRevitBase.MyBaseapp; if it is null, SizeSetting throws on
            // Load when it reads ActiveView.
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
        private void FormSelectTip_Load(object sender, EventArgs e)
        {
            // 计算提示条的位置和大小
            SizeSetting();
            // 设置提示条颜色
            ChangeBarColor();

            // Geometry is applied after SizeSetting and ChangeBarColor; the height is the bar
            // height of 35 or 20.
            this.Left = (int)formLeft;
            this.Top = (int)formTop;
            this.Width = (int)formWidth;
            this.Height = (int)formHeight;
            this.BackColor = this.mBarBKColor;
            this.labelTip.ForeColor = this.mBarFontColor;

            // 按提示条宽度缩小字号
            float fontSize5 = this.Height * 0.5f;
            // Font sizing starts at half the bar height and drops by 0.1 px until TipText fits
            // within the width minus 30, stopping at 6. A 20 px bar starts at 10 px.
            Graphics g = this.CreateGraphics();

            while (fontSize5 > 6f && g.MeasureString(this.TipText, new Font(this.labelTip.Font.FontFamily, fontSize5, GraphicsUnit.Pixel)
                ).Width > this.Width - 30)
                fontSize5 -= 0.1f;
            g.Dispose();

            this.labelTip.Font = new Font(this.labelTip.Font.FontFamily, fontSize5, GraphicsUnit.Pixel);
            this.labelTip.Text = this.TipText;
            // The label auto-sizes, so its new height is used to centre it vertically.
            this.labelTip.Top = (this.Height - this.labelTip.Height) / 2;

            btnClose.Size = new Size(20, 20);
            // For a 20 px bar the close button's Y is (20-20)/2 = 0, so it fills the bar's height.
            btnClose.Location = new Point(this.Width - 25, (this.Height - 20) / 2);//在状态栏右侧显示
            btnClose.ForeColor = this.mBarFontColor;
            btnClose.FlatAppearance.MouseDownBackColor = this.mBarBKColor;
            btnClose.FlatAppearance.MouseOverBackColor = this.mBarBKColor;

            // 开始计时
            this.mDTStart = DateTime.Now;
            // timer1 starts for every constructor. timer1_Tick returns at once for the
            // constructors with auto-close off.
            timer1.Start();
        }

        /// <summary>
        /// 改变状态栏的颜色及字体颜色
        /// 因为通过预定义的方式不能设置透明，其Alpha值均为255
        /// </summary>
        public void ChangeBarColor()
        {
            // 未指定背景色时使用默认颜色
            if (mBarBKColor.IsEmpty)
            {
                // Applies when no colour was passed, which is every constructor except constructor
                // 3.
                mBarBKColor = Color.Olive;
            }
            mBarFontColor = Color.White;
        }


        /// <summary>
        /// 更改Form大小的方法
        /// </summary>
        private void SizeSetting()
        {
            // The last screen whose working area spans the cursor's X wins; Y is not checked.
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
            // The active view's UIView stays null when there is no active view or no open UI view
            // matches it.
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
            // Fallback is a third of the working-area width, for example 1920 becomes 640.
            window_rect.Width = (int)(desktopWindow.WorkingArea.Width / 3.0);

            //以提示条框为参照，将bar放置个视图框的左上方
            if (haveMyview == true)
            {
                Autodesk.Revit.DB.Rectangle viewRect = myview.GetWindowRectangle();
                // The view window is used only on the primary screen and only when it lies fully
                // inside the working area.
                if (desktopWindow == Screen.PrimaryScreen
                    && viewRect.Left >= desktopWindow.WorkingArea.Left
                    && viewRect.Top >= desktopWindow.WorkingArea.Top
                    && viewRect.Right <= desktopWindow.WorkingArea.Right
                    && viewRect.Bottom <= desktopWindow.WorkingArea.Bottom)
                {
                    window_rect = new System.Drawing.Rectangle(viewRect.Left, viewRect.Top, viewRect.Right - viewRect.Left, viewRect.Bottom - viewRect.Top);
                }
            }

            //设置阈值： 如果提示框总高度小于300，重新设置为300
            if (window_rect.Height < 300)
            {
                // Heights under 300 are raised to 300, so a short view still decides the bar
                // height by the 500 threshold below.
                window_rect.Height = 300;
            }

            //设置阈值： 如果提示条框的高度不足500，将状态栏高度调整为20
            if (window_rect.Height < 500)
            {
                // Under 500 px of height the bar drops from 35 to 20. For example, 480 gives 20
                // and 900 keeps 35.
                mBarHeight = 20;
            }

            formLeft = window_rect.Left;
            formTop = window_rect.Top;
            formWidth = window_rect.Width;
            // The form's height is only the bar height.
            formHeight = mBarHeight;

            promptBarOnTop = window_rect.Top;
        }



        /// <summary>
        /// 窗体大小改变时重新居中文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSelectTip_Resize(object sender, EventArgs e)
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
            // With 640 / 10 this gives 64 - 10 = 54. Text shorter than that is centred; longer
            // text starts at X 0.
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
        private void FormSelectTip_Click(object sender, EventArgs e)
        {
            // Clicks on a hidden bar are ignored; a left click hides it.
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
            // Hides the previously shown bar first, unless that bar is this same form.
            if (FormSelectTip.gPromptForm != this)
                FormSelectTip.gPromptForm?.CloseForm();
            // Invoke needs the form's handle to exist; the call then runs ShowMe on the UI thread.
            this.Invoke(new MethodInvoker(ShowMe));
            FormSelectTip.gPromptForm = this;
        }

        /// <summary>
        /// 关闭Form
        /// </summary>
        public void CloseForm()
        {
            // A call from another thread is marshalled to the UI thread. The form is only hidden,
            // not closed or disposed.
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
        private void FormSelectTip_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 提示条框自动关闭的计时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // With auto-close off, each timer1 tick returns here.
            if (mbCloseAutomatically == false)
            {
                return;
            }

            if (!this.IsVisible()) { return; }

            // Want to close bar ?
            int time = (int)(DateTime.Now - mDTStart).TotalMilliseconds;

            // Interval doubles as the display duration, measured from Load.
            if (time < timer1.Interval) return;//显示时长未到

            try
            {
                CloseForm();
                // timer1 is stopped only after an auto-hide. A bar shown again later is not
                // auto-hidden unless timer1 is restarted.
                timer1.Stop();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 跟Form提示状态同步计时器
        /// 显示当前视图类型及已选择的图元数量和类别
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerPrompt_Tick(object sender, EventArgs e)
        {
            // Reads the shared MyBaseapp document rather than mUiDoc. A tick is skipped when there
            // is no document or no TipText.
            if (MyRevitBase.MyBaseapp.uidoc == null)
            {
                return;
            }
            if (this.TipText == null) {
                return;
            }

            try
            {
                UIDocument uidoc = MyRevitBase.MyBaseapp.uidoc;
                ICollection<Autodesk.Revit.DB.ElementId> selectedIds = uidoc.Selection.GetElementIds();
                // A null selection collection counts as zero selected elements.
                int count = selectedIds == null ? 0 : selectedIds.Count;

                StringBuilder strText = new StringBuilder();
                if (uidoc.ActiveView != null)
                {
                    // The view type's enum name comes first, for example "FloorPlan ".
                    strText.Append(uidoc.ActiveView.ViewType.ToString() + " ");
                }
                strText.Append(this.TipText);

                if (count > 0)
                {
                    // Only the first selected element's category is named. Three selected walls
                    // yield "FloorPlan " + TipText + "3个[Walls] ". A mixed selection of 5 is still
                    // labelled with the first element's category.
                    Autodesk.Revit.DB.Element element = MyRevitBase.MyBaseapp.currentDoc.GetElement(selectedIds.First());
                    // An element that is missing from currentDoc, or has no category, gives empty
                    // brackets.
                    string categoryName = (element == null || element.Category == null) ? "" : element.Category.Name;
                    strText.Append(count.ToString() + "个[" + categoryName + "]");
                }
                strText.Append(" ");

                // The built text goes through ShowPromptString, so nothing is shown unless
                // syncRevitPrompt is true.
                ShowPromptString(strText.ToString());
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 显示Form提示文字
        /// </summary>
        /// <param name="promptString"></param>
        public void ShowPromptString(string promptString)
        {
            if (syncRevitPrompt == false)
            {
                return;
            }

            // Line breaks become " && " so the prompt stays on one line.
            string str = promptString.Replace(System.Environment.NewLine, " && ");
            try
            {
                // The label text is replaced directly; TipText is left unchanged and stays the
                // base text for the next tick.
                this.labelTip.Text = str;
                this.ShowForm();
                // Keeps timerPrompt enabled so the next tick refreshes the text again.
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
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerPrompt = new System.Windows.Forms.Timer(this.components);
            this.btnClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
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
            // timer1
            // 
            this.timer1.Interval = 4000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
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
            // FormSelectTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 35);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelTip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSelectTip";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormSelectTip";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormSelectTip_Load);
            this.Shown += new System.EventHandler(this.FormSelectTip_Shown);
            this.Click += new System.EventHandler(this.FormSelectTip_Click);
            this.Resize += new System.EventHandler(this.FormSelectTip_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label labelTip;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timerPrompt;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
