/*
 * Modal dialog that reads a cut width and a cut count as text and exposes them through Length and
 * Number. OK parses both boxes in turn; the first failure shows a prompt and leaves the dialog
 * open, while success sets DialogResult to OK, which closes the modal dialog so the caller can
 * read the values. Cancel sets DialogResult to Cancel, which the command answers with Failed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using MadMilkman.Ini;

namespace LorroVel.ClipFloor
{
    public class DisAndNumInputeFrm : Form
    {
        /// <summary>
        /// Width as typed, with no range check; the command divides it by 304.8.
        /// </summary>
        public double Length
        {
            get;
            set;
        }

        /// <summary>
        /// Count as typed; zero or a negative number makes the clipper produce no lines.
        /// </summary>
        public int Number
        {
            get;
            set;
        }

        public DisAndNumInputeFrm()
        {
            InitializeComponent();
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
        }

        private void UiInputeFrm_Load(object sender, EventArgs e)
        {
        }

        private void Read_Ini(string mypath)
        {
        }

        public void saveSetting(string mypath)
        {
        }

        private void btnOk_Click(object sender, EventArgs e)
        {

            double val;
            // TryParse follows the current culture, so the accepted decimal separator depends on
            // system settings.
            bool res = double.TryParse(tbInpute1.Text, out val);
            if (!res)
            {
                TaskDialog.Show("提示", "请输入合适的“尺寸”");
                return;
            }
            // Length is stored before the count is checked, so a bad count leaves an updated
            // Length while the dialog stays open.
            Length = val;

            int num;
            bool res2 = int.TryParse(tbInpute2.Text, out num);
            if (!res2)
            {
                TaskDialog.Show("提示", "请输入合适的“数值”");
                return;
            }
            Number = num;

            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnConcel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisAndNumInputeFrm));
            this.tbInpute1 = new System.Windows.Forms.TextBox();
            this.lbIntro1 = new System.Windows.Forms.Label();
            this.lbUnit = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnConcel = new System.Windows.Forms.Button();
            this.lbIntro2 = new System.Windows.Forms.Label();
            this.tbInpute2 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tbInpute1
            // 
            resources.ApplyResources(this.tbInpute1, "tbInpute1");
            this.tbInpute1.Name = "tbInpute1";
            // 
            // lbIntro1
            // 
            resources.ApplyResources(this.lbIntro1, "lbIntro1");
            this.lbIntro1.Name = "lbIntro1";
            // 
            // lbUnit
            // 
            resources.ApplyResources(this.lbUnit, "lbUnit");
            this.lbUnit.Name = "lbUnit";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackColor = System.Drawing.Color.Transparent;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnConcel
            // 
            resources.ApplyResources(this.btnConcel, "btnConcel");
            this.btnConcel.BackColor = System.Drawing.Color.Transparent;
            this.btnConcel.Name = "btnConcel";
            this.btnConcel.UseVisualStyleBackColor = false;
            this.btnConcel.Click += new System.EventHandler(this.btnConcel_Click);
            // 
            // lbIntro2
            // 
            resources.ApplyResources(this.lbIntro2, "lbIntro2");
            this.lbIntro2.Name = "lbIntro2";
            // 
            // tbInpute2
            // 
            resources.ApplyResources(this.tbInpute2, "tbInpute2");
            this.tbInpute2.Name = "tbInpute2";
            // 
            // DisAndNumInputeFrm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tbInpute2);
            this.Controls.Add(this.lbIntro1);
            this.Controls.Add(this.lbIntro2);
            this.Controls.Add(this.btnConcel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbUnit);
            this.Controls.Add(this.tbInpute1);
            this.Name = "DisAndNumInputeFrm";
            this.Load += new System.EventHandler(this.UiInputeFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// InitializeComponent never assigns it, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tbInpute1;
        private System.Windows.Forms.Label lbIntro1;
        private System.Windows.Forms.Label lbUnit;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnConcel;
        private System.Windows.Forms.Label lbIntro2;
        private System.Windows.Forms.TextBox tbInpute2;
    }
}
