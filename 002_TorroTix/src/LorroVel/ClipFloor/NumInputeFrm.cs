/*
 * Dialog that fills its text box from an INI setting when it loads. On the save button it parses
 * the text into ClipNum and returns OK; a non-numeric entry shows a warning and keeps the dialog
 * open. saveSetting writes ClipNum back only when the owner calls it with a path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorroVel.ClipFloor
{
    public partial class NumInputeFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 精度
        /// </summary>
        public int ClipNum { get; set; }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbIntro;
        private System.Windows.Forms.TextBox tbInpute;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnConcel;
        public NumInputeFrm()
        {
            InitializeComponent();
        }

        private void NumInputeFrm_Load(object sender, EventArgs e)
        {
            // The setting is kept in %AppData%\NorviRenAddin\ClipSetting.ini, under section
            // MySetting and key ClipNum. saveSetting must be given this same path for a saved
            // value to be read back here.
            string mypath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            mypath = mypath + "\\NorviRenAddin\\ClipSetting.ini";

            Read_Ini(mypath);
        }
        /// <summary>
        /// 读取数据并且填充文本框
        /// </summary>
        /// <param name="mypath"></param>
        private void Read_Ini(string mypath)
        {
            // The key is read twice with the same arguments, once into ClipNum and once into the
            // text box, so both start equal.
            this.ClipNum = GetProfileOfString(mypath, "MySetting", "ClipNum", 8);
            this.tbInpute.Text = GetProfileOfString(mypath, "MySetting", "ClipNum", 8).ToString();
        }
        /// <summary>
        /// 保存
        /// </summary>
        public void saveSetting(string mypath)
        {

            WrixteProfileString(mypath, "MySetting", "ClipNum", this.ClipNum.ToString());

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only whole numbers within int range pass: "8" sets ClipNum to 8, while "8.5" shows
            // the warning and keeps the value read at load.
            if (!System.Int32.TryParse(this.tbInpute.Text, out int a))
            {
                MessageBox.Show("当前输入框内容不支持单参数转换为整数，请输入纯数字！", "警告");
            }
            else
            {
                this.ClipNum = a;
                // Setting DialogResult closes the dialog when it is shown modally.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnConcel_Click(object sender, EventArgs e)
        {
            // The designer also sets this button's DialogResult to Cancel, so the click closes the
            // dialog either way.
            this.DialogResult = DialogResult.Cancel;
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumInputeFrm));
            this.lbIntro = new System.Windows.Forms.Label();
            this.tbInpute = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnConcel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbIntro
            // 
            this.lbIntro.AutoSize = true;
            this.lbIntro.Font = new System.Drawing.Font("Microsoft YaHei UI", 12F);
            this.lbIntro.ForeColor = System.Drawing.Color.Black;
            this.lbIntro.Location = new System.Drawing.Point(40, 19);
            this.lbIntro.Name = "lbIntro";
            this.lbIntro.Size = new System.Drawing.Size(178, 40);
            this.lbIntro.TabIndex = 0;
            this.lbIntro.Text = "如 0.000000  \r\n控制为 0.0";
            // 
            // tbInpute
            // 
            this.tbInpute.Font = new System.Drawing.Font("宋体", 14F);
            this.tbInpute.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.tbInpute.Location = new System.Drawing.Point(243, 24);
            this.tbInpute.Name = "tbInpute";
            this.tbInpute.Size = new System.Drawing.Size(163, 29);
            this.tbInpute.TabIndex = 1;
            this.tbInpute.Text = "8";
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            this.btnOk.Font = new System.Drawing.Font("Microsoft YaHei UI", 10F);
            this.btnOk.ForeColor = System.Drawing.Color.Black;
            this.btnOk.Location = new System.Drawing.Point(80, 82);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(111, 35);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "保存";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnConcel
            // 
            this.btnConcel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            this.btnConcel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnConcel.Font = new System.Drawing.Font("Microsoft YaHei UI", 10F);
            this.btnConcel.ForeColor = System.Drawing.Color.Black;
            this.btnConcel.Location = new System.Drawing.Point(227, 82);
            this.btnConcel.Name = "btnConcel";
            this.btnConcel.Size = new System.Drawing.Size(111, 35);
            this.btnConcel.TabIndex = 3;
            this.btnConcel.Text = "取消";
            this.btnConcel.UseVisualStyleBackColor = false;
            this.btnConcel.Click += new System.EventHandler(this.btnConcel_Click);
            // 
            // NumInputeFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(438, 145);
            this.Controls.Add(this.btnConcel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tbInpute);
            this.Controls.Add(this.lbIntro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "NumInputeFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "控制有效数";
            this.Load += new System.EventHandler(this.NumInputeFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
