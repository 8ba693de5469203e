/*
 * Modal dialog that reads a single cut width as text and exposes it through ClipLength. OK parses
 * the box; a failed parse shows a prompt and keeps the dialog open, while success sets
 * DialogResult to OK, closing it so the command can read the value. Cancel sets DialogResult to
 * Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using MadMilkman.Ini;

namespace LorroVel.ClipFloor
{
    public class DisInputeFrm : Form
    {
        /// <summary>
        /// Written only after a successful parse, with no range check; zero makes ClipFloorByDis
        /// return no lines.
        /// </summary>
        public double ClipLength
        {
            get;
            set;
        }

        public DisInputeFrm()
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
            // Parsing follows the current culture's number format.
            bool res = double.TryParse(tbInpute.Text, out val);
            if (!res)
            {
                TaskDialog.Show("提示", "请输入合适的“尺寸”");
                return;
            }
        ClipLength = val;
            // Setting DialogResult on a modal form closes it and becomes ShowDialog's return
            // value.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorroVel.ClipFloor.DisInputeFrm));
			this.tbInpute = new System.Windows.Forms.TextBox();
			this.lbIntro = new System.Windows.Forms.Label();
			this.lbUnit = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnConcel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbInpute
			// 
			resources.ApplyResources(this.tbInpute, "tbInpute");
			this.tbInpute.Name = "tbInpute";
			// 
			// lbIntro
			// 
			resources.ApplyResources(this.lbIntro, "lbIntro");
			this.lbIntro.Name = "lbIntro";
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
			// DisInputeFrm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lbIntro);
			this.Controls.Add(this.btnConcel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lbUnit);
			this.Controls.Add(this.tbInpute);
			this.Name = "DisInputeFrm";
			this.Load += new System.EventHandler(this.UiInputeFrm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Never assigned by InitializeComponent, so Dispose finds it null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tbInpute;
        private System.Windows.Forms.Label lbIntro;
        private System.Windows.Forms.Label lbUnit;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnConcel;
    }
}
