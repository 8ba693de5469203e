namespace TELVOTO
{
    partial class FormDistance
    {
        private void InitializeComponent()
        {
            this.tbDistance = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "거리";
            // 
            // tbDistance
            // 
            this.tbDistance.Location = new System.Drawing.Point(59, 12);
            this.tbDistance.Name = "tbDistance";
            this.tbDistance.ReadOnly = true;
            this.tbDistance.Size = new System.Drawing.Size(120, 21);
            this.tbDistance.TabIndex = 1;
            this.tbDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // FormDistance
            // 
            this.ClientSize = new System.Drawing.Size(192, 45);
            this.Controls.Add(this.tbDistance);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormDistance";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Distance";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormDistance_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
