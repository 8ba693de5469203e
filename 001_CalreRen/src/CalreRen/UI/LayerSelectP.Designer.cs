namespace CalreRen.UI
{
    partial class LayerSelectP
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

        #region 组件设计器生成的代码

        /// <summary> 

        /// 设计器支持所需的方法 - 不要

        /// 使用代码编辑器修改此方法的内容。

        /// </summary>

        private void InitializeComponent()
        {
            this.groupBoxLayer = new System.Windows.Forms.GroupBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.listBoxLayer = new System.Windows.Forms.ListBox();
            this.groupBoxLayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxLayer
            // 
            this.groupBoxLayer.Controls.Add(this.buttonDelete);
            this.groupBoxLayer.Controls.Add(this.buttonSelect);
            this.groupBoxLayer.Controls.Add(this.listBoxLayer);
            this.groupBoxLayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxLayer.Location = new System.Drawing.Point(0, 0);
            this.groupBoxLayer.Name = "groupBoxLayer";
            this.groupBoxLayer.Size = new System.Drawing.Size(306, 261);
            this.groupBoxLayer.TabIndex = 0;
            this.groupBoxLayer.TabStop = false;
            this.groupBoxLayer.Text = "sessss";
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(6, 232);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(295, 22);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "button2";
            this.buttonDelete.UseVisualStyleBackColor = true;
            // 
            // buttonSelect
            // 
            this.buttonSelect.Location = new System.Drawing.Point(6, 12);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(295, 22);
            this.buttonSelect.TabIndex = 1;
            this.buttonSelect.Text = "button1";
            this.buttonSelect.UseVisualStyleBackColor = true;
            // 
            // listBoxLayer
            // 
            this.listBoxLayer.FormattingEnabled = true;
            this.listBoxLayer.ItemHeight = 12;
            this.listBoxLayer.Location = new System.Drawing.Point(6, 41);
            this.listBoxLayer.Name = "listBoxLayer";
            this.listBoxLayer.ScrollAlwaysVisible = true;
            this.listBoxLayer.Size = new System.Drawing.Size(295, 184);
            this.listBoxLayer.TabIndex = 0;
            // 
            // LayerSelectP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxLayer);
            this.Name = "LayerSelectP";
            this.Size = new System.Drawing.Size(306, 261);
            this.groupBoxLayer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        public System.Windows.Forms.ListBox listBoxLayer;

        public System.Windows.Forms.Button buttonSelect;

        public System.Windows.Forms.Button buttonDelete;

        public System.Windows.Forms.GroupBox groupBoxLayer;

    }
}
