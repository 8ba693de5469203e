/*
 * Shows a dialog for beam holes around pipes and turns its inputs into public fields. The
 * constructor builds the controls, sets defaults and wires the button handlers. OK runs ReadData,
 * which parses the three text boxes as numbers and maps the radio buttons to MEPCurveModel and
 * OpenCasingSizeMode values. The dialog closes with DialogResult.OK only when parsing succeeded,
 * so a caller reads the public fields after seeing that result. The two table buttons find an XML
 * file next to the add-in assembly and open it if it exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using System.IO;
using File = System.IO.File;

namespace MiviRel
{
    public class FormBeamHole : System.Windows.Forms.Form
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Owns the two tool tips, so Dispose frees them through this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton radioInLocal;
        private System.Windows.Forms.RadioButton radioInLinked;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private CalreRen.UI.GroupBoxRound groupBox_PipeHole;
        private System.Windows.Forms.Button button_SoftCasingXMl;
        private CalreRen.UI.GroupBoxRound groupBox_PipeCasing;
        private System.Windows.Forms.RadioButton radioButton_SoftPipe;
        private System.Windows.Forms.RadioButton radioButton_inflexPipe;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox textBox_PipeDistance;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBox_pipeHoleDiameter;
        private System.Windows.Forms.TextBox textBox_PipeOffset;
        private System.Windows.Forms.CheckBox checkBox_PipeHasCasing;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton radioAutoPipeHoleSize;
        private System.Windows.Forms.RadioButton radioSpecifyPipeHole;
        private System.Windows.Forms.Button button_InflexCasingXMl;
        private System.Windows.Forms.RadioButton radioButtonLocal;
        private System.Windows.Forms.RadioButton radioButtonLinked;

        /// <summary>
        /// This field and the ones below it hold the results of ReadData. They keep their default
        /// values until OK is pressed with valid input.
        /// </summary>
        public MEPCurveModel mepCurveLocation;
        public OpenCasingSizeMode pipeSizeMode;
        public OpenCasingSizeMode inflexOrSoftPipeCasingMode;
        public bool PipeHasCasing;
        public double pipeDistance;
        public double pipeoffset;
        public double pipeHoleDiameter;
        /// <summary>
        /// Mirrors pipeSizeMode: true means Auto and false means Specify.
        /// </summary>
        public Boolean PipeoffsetOrCustom;
        /// <summary>
        /// Mirrors inflexOrSoftPipeCasingMode: true means InflexPipe and false means SoftPipe.
        /// </summary>
        public Boolean InflexOrSoftPipe;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;

        #endregion

        public FormBeamHole()
        {
            // Must run first, because the controls are created there; setting Checked or Text
            // before it would throw NullReferenceException.
            InitializeComponent();
            this.Text = "梁开洞";
            // Checking this button unchecks the other radio buttons placed directly on the form,
            // because WinForms groups radio buttons by their parent container.
            this.radioInLocal.Checked = true;
            this.radioAutoPipeHoleSize.Checked = true;
            this.radioButton_inflexPipe.Checked = true;
            // The defaults, in millimetres, are a distance of 50, an offset of 50 and a hole
            // diameter of 150.
            this.textBox_PipeDistance.Text = "50";
            this.textBox_PipeOffset.Text = "50";
            this.textBox_pipeHoleDiameter.Text = "150";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.button_SoftCasingXMl.Click += new EventHandler(this.button_SoftCasingXMl_Click);
            this.button_InflexCasingXMl.Click += new EventHandler(this.button_InflexCasingXMl_Click);
        }

        /// <summary>
        /// 界面的值写入公开字段（毫米），输入有误时提示并返回false
        /// </summary>
        internal bool ReadData()
        {
            try
            {
                // Fields are assigned in order, so if a later text box fails to parse, the fields
                // above it already hold new values and the rest keep their old ones.
                mepCurveLocation = radioInLinked.Checked ? MEPCurveModel.Linked : MEPCurveModel.Local;
                PipeoffsetOrCustom = radioAutoPipeHoleSize.Checked;
                pipeSizeMode = PipeoffsetOrCustom ? OpenCasingSizeMode.Auto : OpenCasingSizeMode.Specify;
                pipeDistance = Convert.ToDouble(textBox_PipeDistance.Text);
                pipeoffset = Convert.ToDouble(textBox_PipeOffset.Text);
                // "150" becomes 150.0, while "15O" throws FormatException, which shows the message
                // and returns false.
                pipeHoleDiameter = Convert.ToDouble(textBox_pipeHoleDiameter.Text);
                PipeHasCasing = checkBox_PipeHasCasing.Checked;
                InflexOrSoftPipe = radioButton_inflexPipe.Checked;
                inflexOrSoftPipeCasingMode = InflexOrSoftPipe ? OpenCasingSizeMode.InflexPipe : OpenCasingSizeMode.SoftPipe;
            }
            catch (FormatException)
            {
                MessageBox.Show("请输入正确的数值");
                return false;
            }
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Invalid input returns here without setting DialogResult, so the dialog stays open
            // and the user can correct the value.
            if (!ReadData())
                return;
            // The caller sees OK only after every field has been parsed successfully.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves the public fields as they were before this click.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 套管尺寸表：程序目录下的xml
        /// </summary>
        internal static string GetCasingXmlPath(bool inflex)
        {
            // Assembly.Location is the full path of the loaded add-in file, so the tables are
            // looked up beside it rather than in the working directory.
            string dir = Path.GetDirectoryName(typeof(FormBeamHole).Assembly.Location);
            // For example, inflex true gives <assembly folder>\InflexCasing.xml, and false gives
            // <assembly folder>\SoftCasing.xml.
            return Path.Combine(dir, inflex ? "InflexCasing.xml" : "SoftCasing.xml");
        }

        private void OpenCasingXml(bool inflex)
        {
            string path = GetCasingXmlPath(inflex);
            // Checking first means a missing table shows the full expected path to the user
            // instead of being passed on to Process.Start.
            if (!File.Exists(path))
            {
                MessageBox.Show("找不到套管尺寸表：" + path);
                return;
            }
            // Hands the file path to Process.Start so the system opens it with the program
            // associated with the file type.
            System.Diagnostics.Process.Start(path);
        }

        private void button_SoftCasingXMl_Click(object sender, EventArgs e)
        {
            OpenCasingXml(false);
        }

        private void button_InflexCasingXMl_Click(object sender, EventArgs e)
        {
            OpenCasingXml(true);
        }

        protected override void Dispose(bool disposing)
        {
            // components is only non-null after InitializeComponent has run, so the check avoids
            // disposing a container that was never created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and places it at fixed coordinates. Controls added to
        /// groupBox_PipeHole and groupBox_PipeCasing form radio groups of their own, separate from
        /// the four radio buttons added directly to the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radioInLocal = new System.Windows.Forms.RadioButton();
            this.radioInLinked = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox_PipeHole = new CalreRen.UI.GroupBoxRound();
            this.button_SoftCasingXMl = new System.Windows.Forms.Button();
            this.groupBox_PipeCasing = new CalreRen.UI.GroupBoxRound();
            this.radioButton_SoftPipe = new System.Windows.Forms.RadioButton();
            this.radioButton_inflexPipe = new System.Windows.Forms.RadioButton();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.textBox_PipeDistance = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.textBox_pipeHoleDiameter = new System.Windows.Forms.TextBox();
            this.textBox_PipeOffset = new System.Windows.Forms.TextBox();
            this.checkBox_PipeHasCasing = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.radioAutoPipeHoleSize = new System.Windows.Forms.RadioButton();
            this.radioSpecifyPipeHole = new System.Windows.Forms.RadioButton();
            this.button_InflexCasingXMl = new System.Windows.Forms.Button();
            this.radioButtonLocal = new System.Windows.Forms.RadioButton();
            this.radioButtonLinked = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            this.radioInLocal.Location = new System.Drawing.Point(10, 10);
            this.radioInLocal.Size = new System.Drawing.Size(140, 23);
            this.radioInLocal.Text = "本模型";
            this.radioInLinked.Location = new System.Drawing.Point(160, 10);
            this.radioInLinked.Size = new System.Drawing.Size(140, 23);
            this.radioInLinked.Text = "链接模型";
            this.btnOk.Location = new System.Drawing.Point(310, 10);
            this.btnOk.Size = new System.Drawing.Size(140, 23);
            this.btnOk.Text = "确定";
            this.btnCancel.Location = new System.Drawing.Point(10, 38);
            this.btnCancel.Size = new System.Drawing.Size(140, 23);
            this.btnCancel.Text = "取消";
            this.label23.Location = new System.Drawing.Point(10, 20);
            this.label23.Size = new System.Drawing.Size(140, 23);
            this.label23.Text = "mm";
            this.label22.Location = new System.Drawing.Point(160, 20);
            this.label22.Size = new System.Drawing.Size(140, 23);
            this.label22.Text = "mm";
            this.textBox_PipeDistance.Location = new System.Drawing.Point(310, 20);
            this.textBox_PipeDistance.Size = new System.Drawing.Size(140, 23);
            this.label21.Location = new System.Drawing.Point(10, 48);
            this.label21.Size = new System.Drawing.Size(140, 23);
            this.label21.Text = "洞口直径";
            this.textBox_pipeHoleDiameter.Location = new System.Drawing.Point(160, 48);
            this.textBox_pipeHoleDiameter.Size = new System.Drawing.Size(140, 23);
            this.textBox_PipeOffset.Location = new System.Drawing.Point(310, 48);
            this.textBox_PipeOffset.Size = new System.Drawing.Size(140, 23);
            this.label24.Location = new System.Drawing.Point(10, 76);
            this.label24.Size = new System.Drawing.Size(140, 23);
            this.label24.Text = "mm";
            this.label7.Location = new System.Drawing.Point(160, 76);
            this.label7.Size = new System.Drawing.Size(140, 23);
            this.label7.Text = "外扩距离";
            this.radioAutoPipeHoleSize.Location = new System.Drawing.Point(310, 76);
            this.radioAutoPipeHoleSize.Size = new System.Drawing.Size(140, 23);
            this.radioAutoPipeHoleSize.Text = "按管径外扩";
            this.radioSpecifyPipeHole.Location = new System.Drawing.Point(10, 104);
            this.radioSpecifyPipeHole.Size = new System.Drawing.Size(140, 23);
            this.radioSpecifyPipeHole.Text = "指定洞口尺寸";
            this.groupBox_PipeHole.Controls.Add(this.label23);
            this.groupBox_PipeHole.Controls.Add(this.label22);
            this.groupBox_PipeHole.Controls.Add(this.textBox_PipeDistance);
            this.groupBox_PipeHole.Controls.Add(this.label21);
            this.groupBox_PipeHole.Controls.Add(this.textBox_pipeHoleDiameter);
            this.groupBox_PipeHole.Controls.Add(this.textBox_PipeOffset);
            this.groupBox_PipeHole.Controls.Add(this.label24);
            this.groupBox_PipeHole.Controls.Add(this.label7);
            this.groupBox_PipeHole.Controls.Add(this.radioAutoPipeHoleSize);
            this.groupBox_PipeHole.Controls.Add(this.radioSpecifyPipeHole);
            this.groupBox_PipeHole.Text = "管道开洞";
            this.groupBox_PipeHole.Location = new System.Drawing.Point(10, 66);
            this.groupBox_PipeHole.Size = new System.Drawing.Size(470, 142);
            this.button_SoftCasingXMl.Location = new System.Drawing.Point(10, 20);
            this.button_SoftCasingXMl.Size = new System.Drawing.Size(140, 23);
            this.button_SoftCasingXMl.Text = "柔性套管表";
            this.radioButton_SoftPipe.Location = new System.Drawing.Point(160, 20);
            this.radioButton_SoftPipe.Size = new System.Drawing.Size(140, 23);
            this.radioButton_SoftPipe.Text = "柔性套管";
            this.radioButton_inflexPipe.Location = new System.Drawing.Point(310, 20);
            this.radioButton_inflexPipe.Size = new System.Drawing.Size(140, 23);
            this.radioButton_inflexPipe.Text = "刚性套管";
            this.checkBox_PipeHasCasing.Location = new System.Drawing.Point(10, 48);
            this.checkBox_PipeHasCasing.Size = new System.Drawing.Size(140, 23);
            this.checkBox_PipeHasCasing.Text = "加套管";
            this.button_InflexCasingXMl.Location = new System.Drawing.Point(160, 48);
            this.button_InflexCasingXMl.Size = new System.Drawing.Size(140, 23);
            this.button_InflexCasingXMl.Text = "刚性套管表";
            this.groupBox_PipeCasing.Controls.Add(this.button_SoftCasingXMl);
            this.groupBox_PipeCasing.Controls.Add(this.radioButton_SoftPipe);
            this.groupBox_PipeCasing.Controls.Add(this.radioButton_inflexPipe);
            this.groupBox_PipeCasing.Controls.Add(this.checkBox_PipeHasCasing);
            this.groupBox_PipeCasing.Controls.Add(this.button_InflexCasingXMl);
            this.groupBox_PipeCasing.Text = "套管";
            this.groupBox_PipeCasing.Location = new System.Drawing.Point(10, 214);
            this.groupBox_PipeCasing.Size = new System.Drawing.Size(470, 86);
            this.radioButtonLocal.Location = new System.Drawing.Point(10, 306);
            this.radioButtonLocal.Size = new System.Drawing.Size(140, 23);
            this.radioButtonLocal.Text = "本模型";
            this.radioButtonLinked.Location = new System.Drawing.Point(160, 306);
            this.radioButtonLinked.Size = new System.Drawing.Size(140, 23);
            this.radioButtonLinked.Text = "链接模型";
            this.Controls.Add(this.radioInLocal);
            this.Controls.Add(this.radioInLinked);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox_PipeHole);
            this.Controls.Add(this.groupBox_PipeCasing);
            this.Controls.Add(this.radioButtonLocal);
            this.Controls.Add(this.radioButtonLinked);
            this.ClientSize = new System.Drawing.Size(490, 344);
            this.ResumeLayout(false);
        }

      
    }
}
