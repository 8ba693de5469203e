namespace TelnoTra
{
    partial class FormSet
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckedListBox CLBFilter;
        private System.Windows.Forms.Button btnClose;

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
            this.CLBFilter = new System.Windows.Forms.CheckedListBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CLBFilter
            // 
            this.CLBFilter.Location = new System.Drawing.Point(12, 12);
            this.CLBFilter.Name = "CLBFilter";
            this.CLBFilter.Size = new System.Drawing.Size(260, 199);
            this.CLBFilter.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(197, 222);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormSet
            // 
            this.ClientSize = new System.Drawing.Size(284, 259);
            this.Controls.Add(this.CLBFilter);
            this.Controls.Add(this.btnClose);
            this.Name = "FormSet";
            this.Text = "视图状态";
            this.Load += new System.EventHandler(this.FormSet_Load);
            this.ResumeLayout(false);
        }
    }
}
