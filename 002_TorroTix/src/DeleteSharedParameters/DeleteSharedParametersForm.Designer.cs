namespace DeleteSharedParameters
{
    partial class DeleteSharedParametersForm
    {
        private System.Windows.Forms.Button cancelButton;

        private void InitializeComponent()
        {
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.searchBox = new System.Windows.Forms.TextBox();
            this.parasTreeView = new SelectTreeView.MultiSelectTreeView();
            this.selectedBox = new System.Windows.Forms.ListBox();
            this.AddButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.removeAllButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Text = "查找：";
            //
            // searchBox
            //
            this.searchBox.Location = new System.Drawing.Point(60, 6);
            this.searchBox.Size = new System.Drawing.Size(200, 21);
            this.searchBox.TextChanged += new System.EventHandler(this.searchBox_TextChanged);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 36);
            this.label2.Text = "共享参数";
            //
            // parasTreeView
            //
            this.parasTreeView.Location = new System.Drawing.Point(12, 54);
            this.parasTreeView.Size = new System.Drawing.Size(248, 320);
            this.parasTreeView.DoubleClick += new System.EventHandler(this.parasTreeView_DoubleClick);
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.AddButton);
            this.groupBox1.Controls.Add(this.RemoveButton);
            this.groupBox1.Controls.Add(this.selectAllButton);
            this.groupBox1.Controls.Add(this.removeAllButton);
            this.groupBox1.Location = new System.Drawing.Point(270, 54);
            this.groupBox1.Size = new System.Drawing.Size(90, 160);
            //
            // AddButton
            //
            this.AddButton.Location = new System.Drawing.Point(8, 20);
            this.AddButton.Size = new System.Drawing.Size(74, 23);
            this.AddButton.Text = "添加 >";
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            //
            // RemoveButton
            //
            this.RemoveButton.Location = new System.Drawing.Point(8, 53);
            this.RemoveButton.Size = new System.Drawing.Size(74, 23);
            this.RemoveButton.Text = "< 移除";
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            //
            // selectAllButton
            //
            this.selectAllButton.Location = new System.Drawing.Point(8, 86);
            this.selectAllButton.Size = new System.Drawing.Size(74, 23);
            this.selectAllButton.Text = "全选 >>";
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            //
            // removeAllButton
            //
            this.removeAllButton.Location = new System.Drawing.Point(8, 119);
            this.removeAllButton.Size = new System.Drawing.Size(74, 23);
            this.removeAllButton.Text = "<< 全部移除";
            this.removeAllButton.Click += new System.EventHandler(this.removeAllButton_Click);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(370, 36);
            this.label3.Text = "要删除的参数";
            //
            // selectedBox
            //
            this.selectedBox.Location = new System.Drawing.Point(370, 54);
            this.selectedBox.Size = new System.Drawing.Size(248, 316);
            this.selectedBox.SelectedIndexChanged += new System.EventHandler(this.selectedBox_SelectedIndexChanged);
            //
            // deleteButton
            //
            this.deleteButton.Location = new System.Drawing.Point(462, 384);
            this.deleteButton.Size = new System.Drawing.Size(75, 23);
            this.deleteButton.Text = "确定";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Location = new System.Drawing.Point(543, 384);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "取消";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            //
            // DeleteSharedParametersForm
            //
            this.ClientSize = new System.Drawing.Size(630, 418);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.searchBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.parasTreeView);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.selectedBox);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "删除共享参数";
            this.Load += new System.EventHandler(this.Form_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
