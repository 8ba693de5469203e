/*
 * Small fixed tool-window form showing a progress bar, a count label that starts at "0/0" and a
 * cancel button. The bar and label are public, so the caller updates them directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AutoSpotDimensionAddin
{
    public class FrmProgressBar : Form
    {
        public FrmProgressBar(string header)
        {
            InitializeComponent();

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Text = header;
        }
        /// <summary>
        /// Set true by the cancel button, which does not close the form; the caller must poll this
        /// flag to stop its work.
        /// </summary>
        public bool cancel = false;
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ProgressBar prgbr_Status;
        private System.Windows.Forms.Button btn_Cancel;
        public System.Windows.Forms.Label lbl_Count;

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.cancel = true;
        }
        private void frm_ProgressBar_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.prgbr_Status = new System.Windows.Forms.ProgressBar();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lbl_Count = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // prgbr_Status
            // 
            this.prgbr_Status.Location = new System.Drawing.Point(12, 12);
            this.prgbr_Status.Name = "prgbr_Status";
            this.prgbr_Status.Size = new System.Drawing.Size(360, 23);
            this.prgbr_Status.TabIndex = 0;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(297, 44);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lbl_Count
            // 
            this.lbl_Count.AutoSize = true;
            this.lbl_Count.Location = new System.Drawing.Point(12, 49);
            this.lbl_Count.Name = "lbl_Count";
            this.lbl_Count.Size = new System.Drawing.Size(23, 12);
            this.lbl_Count.TabIndex = 2;
            this.lbl_Count.Text = "0/0";
            // 
            // FrmProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 79);
            this.Controls.Add(this.lbl_Count);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.prgbr_Status);
            this.Name = "FrmProgressBar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frm_ProgressBar_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
