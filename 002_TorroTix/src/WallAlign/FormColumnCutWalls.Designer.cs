namespace WallAlign
{
    partial class FormColumnCutWalls
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormColumnCutWalls));
            this.radioButton_PresentColumn = new System.Windows.Forms.RadioButton();
            this.radioButton_LinkColumn = new System.Windows.Forms.RadioButton();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioButton_PresentColumn
            // 
            this.radioButton_PresentColumn.AutoSize = true;
            this.radioButton_PresentColumn.Location = new System.Drawing.Point(18, 30);
            this.radioButton_PresentColumn.Name = "radioButton_PresentColumn";
            this.radioButton_PresentColumn.Size = new System.Drawing.Size(107, 16);
            this.radioButton_PresentColumn.TabIndex = 0;
            this.radioButton_PresentColumn.TabStop = true;
            this.radioButton_PresentColumn.Text = "选择载入的项目参考";
            this.radioButton_PresentColumn.UseVisualStyleBackColor = true;
            // 
            // radioButton_LinkColumn
            // 
            this.radioButton_LinkColumn.AutoSize = true;
            this.radioButton_LinkColumn.Location = new System.Drawing.Point(18, 63);
            this.radioButton_LinkColumn.Name = "radioButton_LinkColumn";
            this.radioButton_LinkColumn.Size = new System.Drawing.Size(119, 16);
            this.radioButton_LinkColumn.TabIndex = 1;
            this.radioButton_LinkColumn.TabStop = true;
            this.radioButton_LinkColumn.Text = "选择项目中的参考项目";
            this.radioButton_LinkColumn.UseVisualStyleBackColor = true;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(27, 105);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(156, 105);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // FormColumnCutWalls
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(261, 146);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.radioButton_LinkColumn);
            this.Controls.Add(this.radioButton_PresentColumn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormColumnCutWalls";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择结构柱中心线对齐";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButton_PresentColumn;
        private System.Windows.Forms.RadioButton radioButton_LinkColumn;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
