using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using UIFrameworkServices;

using Autodesk.Revit.DB;
using CalreRen;

namespace ValraVo
{
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class FormTools : System.Windows.Forms.Form
    {

        #region 属性
        /// <summary>
        /// 用于数据传递
        /// </summary>
        private UIData uiData { get; set; }
        #endregion

        #region 私有变量
        /// <summary>
        /// 用于执行撤销上一个操作
        /// </summary>
        private int clickNumber = 0;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Revit应用程序对象
        /// </summary>
        private Autodesk.Revit.UI.UIApplication uiapp;
        private System.Windows.Forms.Button bottomBtn;
        private System.Windows.Forms.Button returnBtn;
        private System.Windows.Forms.Button RightBtn;
        private System.Windows.Forms.Button topBtn;
        private System.Windows.Forms.Button leftBtn;
        private System.Windows.Forms.Button centerVBtn;
        private System.Windows.Forms.Button centerHBtn;
        private System.Windows.Forms.Button distributeHBtn;
        private System.Windows.Forms.Button distributeVBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label elementCountLabel;
        private System.Windows.Forms.Button splitHBtn;
        private System.Windows.Forms.Button splitVBtn;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Timer timer1;
        private CheckBox isSelectElementChecked;
        private TabControl tabControl1;
        private TextBox tbAlignOffset;
        private Label labelOffset;
        private TextBox tbEvenDistance;
        private Label labelEvenDistance;
        private Label labelOffsetUnit;

        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        #endregion

        #region 窗体构造方法
        /// <summary>
        /// 窗体构造函数
        /// </summary>
        /// <param name="_uIData">用于数据传递的对象</param>
        public FormTools(UIData _uIData)
        {
            InitializeComponent();
            this.uiapp = _uIData.UiApp;
            this.uiData = _uIData;
            string icoPath = PathTool.GetImagePath("c:\\torteza\\OBVAZA\\Images\\") + "brirodor_Apparent.ico";
            this.Icon = new Icon(icoPath);
        }

        /// <summary>
        /// 命令打开的窗体：按钮经外部事件交给处理对齐的外部事件响应对象
        /// </summary>
        public FormTools(Autodesk.Revit.UI.ExternalEvent externalEvent, ExternalEventHandler handler)
            : this(handler.uimlData)
        {
            this.uiData.ExternalEvent = externalEvent;
        }

        internal FormTools()
        {
        }
        #endregion

        /// <summary>
        /// 控制偏移和间距窗体
        /// </summary>
        public void InitAlignOffsetDistanceControls()
        {
            labelOffset.Visible = isSelectElementChecked.Checked;
            tbAlignOffset.Visible = isSelectElementChecked.Checked;
            labelOffsetUnit.Visible = isSelectElementChecked.Checked;

            labelEvenDistance.Visible = isSelectElementChecked.Checked;
            tbEvenDistance.Visible = isSelectElementChecked.Checked;
        }

        #region 事件
        /// <summary>
        /// 窗体加载事件，在这里实现了为所有按钮显示的图册赋值
        /// </summary>
        /// <param name="sender">窗体实例</param>
        /// <param name="e">The event data.</param>
        private void FormTools_Load(object sender, EventArgs e)
        {
            string path = string.Empty;
            //重构image的属性
            path = PathTool.GetImagePath("c:\\torteza\\OBVAZA\\Images\\");
            topBtn.Image = Image.FromFile(path + "AlignTop.png");
            bottomBtn.Image = Image.FromFile(path + "AlignBottom.png");
            leftBtn.Image = Image.FromFile(path + "AlignLeft.png");
            RightBtn.Image = Image.FromFile(path + "AlignRight.png");
            centerHBtn.Image = Image.FromFile(path + "AlignVertical.png");
            centerVBtn.Image = Image.FromFile(path + "AlignLevel.png");
            splitHBtn.Image = Image.FromFile(path + "AlignDismantleH.png");
            splitVBtn.Image = Image.FromFile(path + "AlignDismantleV.png");
            distributeHBtn.Image = Image.FromFile(path + "AlignHor.png");
            distributeVBtn.Image = Image.FromFile(path + "AlignVer.png");

            //窗体加载时将返回按钮设为不可用，等点击后续按钮后再将其设为可用
            elementCountLabel.Text = Lang.C2R("数量:") + this.uiapp.ActiveUIDocument.Selection.GetElementIds().Count.ToString();
            returnBtn.Enabled = false;
            isSelectElementChecked.Checked = false;
            InitAlignOffsetDistanceControls();
            CalreRen.ImageToolTip ImgTip = new CalreRen.ImageToolTip();
            ImgTip.SetTooltipAndImage(tbAlignOffset, Lang.C2R("向右、向上偏移为正，反之为负"), KMPathTool.GetImagePath("c:\\torteza\\OBVAZA\\Images\\") + @"\tooltip\AliginOffsetDistanceImageTip.png");
            ImgTip.SetTooltipAndImage(labelOffset, Lang.C2R("向右、向上偏移为正，反之为负"), KMPathTool.GetImagePath("c:\\torteza\\OBVAZA\\Images\\") + @"\tooltip\AliginOffsetDistanceImageTip.png");
            //窗体加载时如果未选中元素就将对齐 按钮置于不可用，以免执行时出错
            if (this.uiapp.ActiveUIDocument.Selection.GetElementIds().Count == 0)
            {
                this.topBtn.Enabled = false;
                this.bottomBtn.Enabled = false;
                this.leftBtn.Enabled = false;
                this.RightBtn.Enabled = false;
                this.centerHBtn.Enabled = false;
                this.centerVBtn.Enabled = false;
                this.distributeHBtn.Enabled = false;
                this.distributeVBtn.Enabled = false;
                this.splitHBtn.Enabled = false;
                this.splitVBtn.Enabled = false;
            }
            else
            {
                this.topBtn.Enabled = true;
                this.bottomBtn.Enabled = true;
                this.leftBtn.Enabled = true;
                this.RightBtn.Enabled = true;
                this.centerHBtn.Enabled = true;
                this.centerVBtn.Enabled = true;
                this.distributeHBtn.Enabled = true;
                this.distributeVBtn.Enabled = true;
                this.splitHBtn.Enabled = true;
                this.splitVBtn.Enabled = true;
            }
            this.timer1.Enabled = true;
            try
            {
                tbAlignOffset.Text = OTSetting.Read("AlignFormTool", "AlignOffset", "0", 10);
                tbEvenDistance.Text = OTSetting.Read("AlignFormTool", "EvenDistance", "0", 10);
            }
            catch (Exception)
            {

            }
        }
        #endregion


        #region 窗体上控件的事件

        /// <summary>
        /// 顶部对齐
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void topBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.Up;
            if (!TryReadAlignOffset()) return;
            //给与外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }

        /// <summary>
        /// 底部对齐 
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void bottomBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.Down;
            if (!TryReadAlignOffset()) return;
            //给与外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }

        /// <summary>
        /// 水平中心对齐 
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void centerHBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.Middle;
            if (!TryReadAlignOffset()) return;
            //给与外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }

        /// <summary>
        /// 垂直中心对齐 
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void centerVBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.Center;
            if (!TryReadAlignOffset()) return;
            //给与外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }

        /// <summary>
        /// 左端对齐 
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void leftBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.Left;
            if (!TryReadAlignOffset()) return;
            //给与外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }

        /// <summary>
        /// 右端对齐 
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void RightBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.Right;
            if (!TryReadAlignOffset()) return;
            //给与外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }



        /// <summary>
        /// 读取对齐偏移值，非数值时提示并返回false
        /// </summary>
        private bool TryReadAlignOffset()
        {
            double offset;
            if (!double.TryParse(tbAlignOffset.Text, out offset))
            {
                System.Windows.Forms.MessageBox.Show(Lang.C2R("偏移不是数值"));
                return false;
            }
            this.uiData.AlignOffsetDistance = offset;
            return true;
        }

        /// <summary>
        /// 按水平平均间距
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void distributeHBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递          
            try
            {
                uiData.EvenDistance = Double.Parse(tbEvenDistance.Text);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(Lang.C2R("间距不是数值"));
                return;
            }
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.Horizontally;
            //给予外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }

        /// <summary>
        /// 按垂直平均间距
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void distributeVBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.Vertically;
            try
            {
                this.uiData.EvenDistance = double.Parse(tbEvenDistance.Text);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(Lang.C2R("间距不是数值"));
                return;
            }
            //给予外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }

        /// <summary>
        /// 水平方向打散元素排列
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void splitHBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.UntangleHorizontally;
            //给予外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }
        /// <summary>
        /// 垂直方向打散元素排列
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void splitVBtn_Click(object sender, EventArgs e)
        {
            //将按钮状态存于UIData中，提供外部事件传递
            this.uiData.IsSelectElement = isSelectElementChecked.Checked;
            this.uiData.alignType = AlignType.UntangleVertically;
            //给予外部事件请求
            this.uiData.ExternalEvent.Raise();
            this.clickNumber++;
            FormTools_MouseClick();
        }

        /// <summary>
        /// 撤销前一个操作步骤
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void returnBtn_Click(object sender, EventArgs e)
        {

            //记下进行撤回前选中的元素ids
            ICollection<ElementId> ids = this.uiapp.ActiveUIDocument.Selection.GetElementIds();
            //调用撤销命令
            QuickAccessToolBarService.performMultipleUndoRedoOperations(true, 1);
            //用记下的值重置当前选中图元
            this.uiapp.ActiveUIDocument.Selection.SetElementIds(ids);

            this.clickNumber--;
            FormTools_MouseClick();
        }
        /// <summary>
        /// 当鼠标移至按钮上方时，显示按钮功能
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void Btn_MouseHover(object sender, EventArgs e)
        {
            System.Windows.Forms.Button btn = (System.Windows.Forms.Button)sender;
            //建立一个窗体功能介绍
            ToolTip btnToolTip = new ToolTip();
            btnToolTip.ShowAlways = true;
            btnToolTip.IsBalloon = false;
            btnToolTip.SetToolTip(btn, btn.Tag.ToString());
        }

        /// <summary>
        /// 当按钮点击事件发生后，更新点击次数clickNumber的值，用于界面的控制
        /// </summary>
        private void FormTools_MouseClick()
        {
            //clickNumber变量主要控制界面上returnBtn可用与不可用，如果此值为0就将该按钮置灰不可用，反之为可用
            if (clickNumber == 0)
            {
                //没有发生点击事件，也就没办法撤销
                returnBtn.Enabled = false;
            }
            else
            {
                returnBtn.Enabled = true;
            }
        }
        /// <summary>
        /// 时钟周期触发事件执行，用于界面的刷新
        /// </summary>
        /// <param name="sender">窗体</param>
        /// <param name="e">The event data.</param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            ICollection<ElementId> ids = this.uiapp.ActiveUIDocument.Selection.GetElementIds();
            elementCountLabel.Text = Lang.C2R("数量:") + ids.Count.ToString();
            if (ids.Count < 1 || ids.Count == 0)
            {
                this.topBtn.Enabled = false;
                this.bottomBtn.Enabled = false;
                this.leftBtn.Enabled = false;
                this.RightBtn.Enabled = false;
                this.centerHBtn.Enabled = false;
                this.centerVBtn.Enabled = false;
                this.distributeHBtn.Enabled = false;
                this.distributeVBtn.Enabled = false;
                this.splitHBtn.Enabled = false;
                this.splitVBtn.Enabled = false;
            }
            else
            {
                this.topBtn.Enabled = true;
                this.bottomBtn.Enabled = true;
                this.leftBtn.Enabled = true;
                this.RightBtn.Enabled = true;
                this.centerHBtn.Enabled = true;
                this.centerVBtn.Enabled = true;
                this.distributeHBtn.Enabled = true;
                this.distributeVBtn.Enabled = true;
                this.splitHBtn.Enabled = true;
                this.splitVBtn.Enabled = true;
            }
        }

        #endregion

        #region 代码生成

        #region  Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTools));
            this.label1 = new System.Windows.Forms.Label();
            this.elementCountLabel = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.labelOffsetUnit = new System.Windows.Forms.Label();
            this.tbAlignOffset = new System.Windows.Forms.TextBox();
            this.labelOffset = new System.Windows.Forms.Label();
            this.topBtn = new System.Windows.Forms.Button();
            this.centerHBtn = new System.Windows.Forms.Button();
            this.leftBtn = new System.Windows.Forms.Button();
            this.bottomBtn = new System.Windows.Forms.Button();
            this.centerVBtn = new System.Windows.Forms.Button();
            this.RightBtn = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tbEvenDistance = new System.Windows.Forms.TextBox();
            this.labelEvenDistance = new System.Windows.Forms.Label();
            this.distributeHBtn = new System.Windows.Forms.Button();
            this.splitVBtn = new System.Windows.Forms.Button();
            this.distributeVBtn = new System.Windows.Forms.Button();
            this.splitHBtn = new System.Windows.Forms.Button();
            this.isSelectElementChecked = new System.Windows.Forms.CheckBox();
            this.returnBtn = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // elementCountLabel
            // 
            resources.ApplyResources(this.elementCountLabel, "elementCountLabel");
            this.elementCountLabel.Name = "elementCountLabel";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.labelOffsetUnit);
            this.tabPage1.Controls.Add(this.tbAlignOffset);
            this.tabPage1.Controls.Add(this.labelOffset);
            this.tabPage1.Controls.Add(this.topBtn);
            this.tabPage1.Controls.Add(this.centerHBtn);
            this.tabPage1.Controls.Add(this.leftBtn);
            this.tabPage1.Controls.Add(this.bottomBtn);
            this.tabPage1.Controls.Add(this.centerVBtn);
            this.tabPage1.Controls.Add(this.RightBtn);
            this.tabPage1.Name = "tabPage1";
            // 
            // labelOffsetUnit
            // 
            resources.ApplyResources(this.labelOffsetUnit, "labelOffsetUnit");
            this.labelOffsetUnit.Name = "labelOffsetUnit";
            // 
            // tbAlignOffset
            // 
            resources.ApplyResources(this.tbAlignOffset, "tbAlignOffset");
            this.tbAlignOffset.Name = "tbAlignOffset";
            // 
            // labelOffset
            // 
            resources.ApplyResources(this.labelOffset, "labelOffset");
            this.labelOffset.Name = "labelOffset";
            // 
            // topBtn
            // 
            resources.ApplyResources(this.topBtn, "topBtn");
            this.topBtn.BackColor = System.Drawing.Color.White;
            this.topBtn.Name = "topBtn";
            this.topBtn.Tag = "Top alignment";
            this.topBtn.UseVisualStyleBackColor = false;
            this.topBtn.Click += new System.EventHandler(this.topBtn_Click);
            this.topBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // centerHBtn
            // 
            resources.ApplyResources(this.centerHBtn, "centerHBtn");
            this.centerHBtn.BackColor = System.Drawing.Color.White;
            this.centerHBtn.Name = "centerHBtn";
            this.centerHBtn.Tag = "Horizontal center alignment";
            this.centerHBtn.UseVisualStyleBackColor = false;
            this.centerHBtn.Click += new System.EventHandler(this.centerHBtn_Click);
            this.centerHBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // leftBtn
            // 
            resources.ApplyResources(this.leftBtn, "leftBtn");
            this.leftBtn.BackColor = System.Drawing.Color.White;
            this.leftBtn.Name = "leftBtn";
            this.leftBtn.Tag = "Left alignment";
            this.leftBtn.UseVisualStyleBackColor = false;
            this.leftBtn.Click += new System.EventHandler(this.leftBtn_Click);
            this.leftBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // bottomBtn
            // 
            resources.ApplyResources(this.bottomBtn, "bottomBtn");
            this.bottomBtn.BackColor = System.Drawing.Color.White;
            this.bottomBtn.Name = "bottomBtn";
            this.bottomBtn.Tag = "Bottom alignment";
            this.bottomBtn.UseVisualStyleBackColor = false;
            this.bottomBtn.Click += new System.EventHandler(this.bottomBtn_Click);
            this.bottomBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // centerVBtn
            // 
            resources.ApplyResources(this.centerVBtn, "centerVBtn");
            this.centerVBtn.BackColor = System.Drawing.Color.White;
            this.centerVBtn.Name = "centerVBtn";
            this.centerVBtn.Tag = "Vertically center alignment";
            this.centerVBtn.UseVisualStyleBackColor = false;
            this.centerVBtn.Click += new System.EventHandler(this.centerVBtn_Click);
            this.centerVBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // RightBtn
            // 
            resources.ApplyResources(this.RightBtn, "RightBtn");
            this.RightBtn.BackColor = System.Drawing.Color.White;
            this.RightBtn.Name = "RightBtn";
            this.RightBtn.Tag = "Right alignment";
            this.RightBtn.UseVisualStyleBackColor = false;
            this.RightBtn.Click += new System.EventHandler(this.RightBtn_Click);
            this.RightBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.tbEvenDistance);
            this.tabPage2.Controls.Add(this.labelEvenDistance);
            this.tabPage2.Controls.Add(this.distributeHBtn);
            this.tabPage2.Controls.Add(this.splitVBtn);
            this.tabPage2.Controls.Add(this.distributeVBtn);
            this.tabPage2.Controls.Add(this.splitHBtn);
            this.tabPage2.Name = "tabPage2";
            // 
            // tbEvenDistance
            // 
            resources.ApplyResources(this.tbEvenDistance, "tbEvenDistance");
            this.tbEvenDistance.Name = "tbEvenDistance";
            // 
            // labelEvenDistance
            // 
            resources.ApplyResources(this.labelEvenDistance, "labelEvenDistance");
            this.labelEvenDistance.Name = "labelEvenDistance";
            // 
            // distributeHBtn
            // 
            resources.ApplyResources(this.distributeHBtn, "distributeHBtn");
            this.distributeHBtn.BackColor = System.Drawing.Color.White;
            this.distributeHBtn.Name = "distributeHBtn";
            this.distributeHBtn.Tag = "Horizontally equidistant";
            this.distributeHBtn.UseVisualStyleBackColor = false;
            this.distributeHBtn.Click += new System.EventHandler(this.distributeHBtn_Click);
            this.distributeHBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // splitVBtn
            // 
            resources.ApplyResources(this.splitVBtn, "splitVBtn");
            this.splitVBtn.BackColor = System.Drawing.Color.White;
            this.splitVBtn.Name = "splitVBtn";
            this.splitVBtn.Tag = "Vertically separated components";
            this.splitVBtn.UseVisualStyleBackColor = false;
            this.splitVBtn.Click += new System.EventHandler(this.splitVBtn_Click);
            this.splitVBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // distributeVBtn
            // 
            resources.ApplyResources(this.distributeVBtn, "distributeVBtn");
            this.distributeVBtn.BackColor = System.Drawing.Color.White;
            this.distributeVBtn.Name = "distributeVBtn";
            this.distributeVBtn.Tag = "Vertically equidistant";
            this.distributeVBtn.UseVisualStyleBackColor = false;
            this.distributeVBtn.Click += new System.EventHandler(this.distributeVBtn_Click);
            this.distributeVBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // splitHBtn
            // 
            resources.ApplyResources(this.splitHBtn, "splitHBtn");
            this.splitHBtn.BackColor = System.Drawing.Color.White;
            this.splitHBtn.Name = "splitHBtn";
            this.splitHBtn.Tag = "Horizontally separated components";
            this.splitHBtn.UseVisualStyleBackColor = false;
            this.splitHBtn.Click += new System.EventHandler(this.splitHBtn_Click);
            this.splitHBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // isSelectElementChecked
            // 
            resources.ApplyResources(this.isSelectElementChecked, "isSelectElementChecked");
            this.isSelectElementChecked.Name = "isSelectElementChecked";
            this.isSelectElementChecked.UseVisualStyleBackColor = true;
            this.isSelectElementChecked.CheckedChanged += new System.EventHandler(this.isSelectElementChecked_CheckedChanged);
            // 
            // returnBtn
            // 
            resources.ApplyResources(this.returnBtn, "returnBtn");
            this.returnBtn.Name = "returnBtn";
            this.returnBtn.Tag = "撤销上一个操作";
            this.returnBtn.UseVisualStyleBackColor = true;
            this.returnBtn.Click += new System.EventHandler(this.returnBtn_Click);
            this.returnBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormTools
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.isSelectElementChecked);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.elementCountLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.returnBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTools";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTools_FormClosed);
            this.Load += new System.EventHandler(this.FormTools_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion 代码生成

        #endregion

        private void isSelectElementChecked_CheckedChanged(object sender, EventArgs e)
        {
            InitAlignOffsetDistanceControls();
        }

        private void FormTools_FormClosed(object sender, FormClosedEventArgs e)
        {
            OTSetting.Write("AlignFormTool", "AlignOffset", tbAlignOffset.Text);
            OTSetting.Write("AlignFormTool", "EvenDistance", tbEvenDistance.Text);
        }

        #region 资源

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ValraVo.FormTools", typeof(FormTools).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static System.Drawing.Point timer1_TrayLocation
        {
            get
            {
                object obj = ResourceManager.GetObject("timer1.TrayLocation", resourceCulture);
                return (System.Drawing.Point)obj;
            }
        }

        #endregion
    }
}
