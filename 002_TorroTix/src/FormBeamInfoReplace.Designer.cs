partial class FormBeamInfoReplace
{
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
        this.components = new System.ComponentModel.Container();
        this.DGVBeamInfoReplace = new System.Windows.Forms.DataGridView();
        this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnClear = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.DGVBeamInfoReplace)).BeginInit();
        this.SuspendLayout();
        // 
        // DGVBeamInfoReplace
        // 
        this.DGVBeamInfoReplace.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
        this.DGVBeamInfoReplace.Location = new System.Drawing.Point(12, 12);
        this.DGVBeamInfoReplace.Name = "DGVBeamInfoReplace";
        this.DGVBeamInfoReplace.Size = new System.Drawing.Size(360, 240);
        this.DGVBeamInfoReplace.TabIndex = 0;
        // 
        // Column1
        // 
        this.Column1.HeaderText = "梁编号";
        this.Column1.Name = "Column1";
        // 
        // dataGridViewTextBoxColumn5
        // 
        this.dataGridViewTextBoxColumn5.HeaderText = "宽(mm)";
        this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
        // 
        // dataGridViewTextBoxColumn6
        // 
        this.dataGridViewTextBoxColumn6.HeaderText = "高(mm)";
        this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
        // 
        // btnOK
        // 
        this.btnOK.Location = new System.Drawing.Point(216, 262);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 25);
        this.btnOK.TabIndex = 1;
        this.btnOK.Text = "确定";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(297, 262);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 25);
        this.btnCancel.TabIndex = 2;
        this.btnCancel.Text = "取消";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnClear
        // 
        this.btnClear.Location = new System.Drawing.Point(12, 262);
        this.btnClear.Name = "btnClear";
        this.btnClear.Size = new System.Drawing.Size(75, 25);
        this.btnClear.TabIndex = 3;
        this.btnClear.Text = "清空";
        this.btnClear.UseVisualStyleBackColor = true;
        // 
        // FormBeamInfoReplace
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(384, 299);
        this.Controls.Add(this.btnClear);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.DGVBeamInfoReplace);
        this.Name = "FormBeamInfoReplace";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "梁尺寸替换";
        this.Load += new System.EventHandler(this.FormBeamInfoReplace_Load);
        ((System.ComponentModel.ISupportInitialize)(this.DGVBeamInfoReplace)).EndInit();
        this.ResumeLayout(false);

    }
}
