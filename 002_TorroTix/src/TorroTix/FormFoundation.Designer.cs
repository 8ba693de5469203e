namespace TorroTix
{
    partial class FormFoundation
    {
        private void InitializeComponent()
        {
            this.label_Layer = new System.Windows.Forms.Label();
            this.textBox_Layer = new System.Windows.Forms.TextBox();
            this.button_SelLayer = new System.Windows.Forms.Button();
            this.label_LineTagLayer = new System.Windows.Forms.Label();
            this.textBox_LineTagLayer = new System.Windows.Forms.TextBox();
            this.button_SelLineTagLayer = new System.Windows.Forms.Button();
            this.label_TextLayer = new System.Windows.Forms.Label();
            this.textBox_TextLayer = new System.Windows.Forms.TextBox();
            this.button_SelTextLayer = new System.Windows.Forms.Button();
            this.label_BoxLayer = new System.Windows.Forms.Label();
            this.textBox_BoxLayer = new System.Windows.Forms.TextBox();
            this.button_SelBoxLayer = new System.Windows.Forms.Button();
            this.label_BoxLineTagLayer = new System.Windows.Forms.Label();
            this.textBox_BoxLineTagLayer = new System.Windows.Forms.TextBox();
            this.button_SelBoxLineTagLayer = new System.Windows.Forms.Button();
            this.label_BoxTextTagLayer = new System.Windows.Forms.Label();
            this.textBox_BoxTextTagLayer = new System.Windows.Forms.TextBox();
            this.button_SelBoxText = new System.Windows.Forms.Button();
            this.button_ClearLayer = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.radioButton_Line = new System.Windows.Forms.RadioButton();
            this.radioButton_Block = new System.Windows.Forms.RadioButton();
            this.panel_ZH = new System.Windows.Forms.Panel();
            this.groupBox_Single = new System.Windows.Forms.GroupBox();
            this.groupBox_Box = new System.Windows.Forms.GroupBox();
            this.groupBox_Single.SuspendLayout();
            this.groupBox_Box.SuspendLayout();
            this.panel_ZH.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton_Line
            // 
            this.radioButton_Line.AutoSize = true;
            this.radioButton_Line.Location = new System.Drawing.Point(20, 12);
            this.radioButton_Line.Name = "radioButton_Line";
            this.radioButton_Line.TabIndex = 0;
            this.radioButton_Line.Text = "基于线";
            this.radioButton_Line.UseVisualStyleBackColor = true;
            this.radioButton_Line.CheckedChanged += new System.EventHandler(this.radioButton_Line_CheckedChanged);
            // 
            // radioButton_Block
            // 
            this.radioButton_Block.AutoSize = true;
            this.radioButton_Block.Checked = true;
            this.radioButton_Block.Location = new System.Drawing.Point(120, 12);
            this.radioButton_Block.Name = "radioButton_Block";
            this.radioButton_Block.TabIndex = 1;
            this.radioButton_Block.TabStop = true;
            this.radioButton_Block.Text = "基于块";
            this.radioButton_Block.UseVisualStyleBackColor = true;
            this.radioButton_Block.CheckedChanged += new System.EventHandler(this.radioButton_Line_CheckedChanged);
            // 
            // groupBox_Single
            // 
            this.groupBox_Single.Location = new System.Drawing.Point(12, 40);
            this.groupBox_Single.Name = "groupBox_Single";
            this.groupBox_Single.Size = new System.Drawing.Size(360, 110);
            this.groupBox_Single.TabIndex = 2;
            this.groupBox_Single.TabStop = false;
            this.groupBox_Single.Text = "单个基础";
            // 
            // label_Layer
            // 
            this.label_Layer.AutoSize = true;
            this.label_Layer.Location = new System.Drawing.Point(12, 24);
            this.label_Layer.Name = "label_Layer";
            this.label_Layer.Text = "基础图层：";
            // 
            // textBox_Layer
            // 
            this.textBox_Layer.Location = new System.Drawing.Point(110, 20);
            this.textBox_Layer.Name = "textBox_Layer";
            this.textBox_Layer.ReadOnly = true;
            this.textBox_Layer.Size = new System.Drawing.Size(180, 21);
            this.textBox_Layer.TabIndex = 0;
            // 
            // button_SelLayer
            // 
            this.button_SelLayer.Location = new System.Drawing.Point(296, 19);
            this.button_SelLayer.Name = "button_SelLayer";
            this.button_SelLayer.Size = new System.Drawing.Size(50, 23);
            this.button_SelLayer.TabIndex = 1;
            this.button_SelLayer.Text = "选择";
            this.button_SelLayer.UseVisualStyleBackColor = true;
            this.button_SelLayer.Click += new System.EventHandler(this.button_SelCTLayer_Click);
            this.groupBox_Single.Controls.Add(this.label_Layer);
            this.groupBox_Single.Controls.Add(this.textBox_Layer);
            this.groupBox_Single.Controls.Add(this.button_SelLayer);
            // 
            // label_LineTagLayer
            // 
            this.label_LineTagLayer.AutoSize = true;
            this.label_LineTagLayer.Location = new System.Drawing.Point(12, 52);
            this.label_LineTagLayer.Name = "label_LineTagLayer";
            this.label_LineTagLayer.Text = "线标签层：";
            // 
            // textBox_LineTagLayer
            // 
            this.textBox_LineTagLayer.Location = new System.Drawing.Point(110, 48);
            this.textBox_LineTagLayer.Name = "textBox_LineTagLayer";
            this.textBox_LineTagLayer.ReadOnly = true;
            this.textBox_LineTagLayer.Size = new System.Drawing.Size(180, 21);
            this.textBox_LineTagLayer.TabIndex = 2;
            // 
            // button_SelLineTagLayer
            // 
            this.button_SelLineTagLayer.Location = new System.Drawing.Point(296, 47);
            this.button_SelLineTagLayer.Name = "button_SelLineTagLayer";
            this.button_SelLineTagLayer.Size = new System.Drawing.Size(50, 23);
            this.button_SelLineTagLayer.TabIndex = 3;
            this.button_SelLineTagLayer.Text = "选择";
            this.button_SelLineTagLayer.UseVisualStyleBackColor = true;
            this.button_SelLineTagLayer.Click += new System.EventHandler(this.button_SelCTLineTagLayer_Click);
            this.groupBox_Single.Controls.Add(this.label_LineTagLayer);
            this.groupBox_Single.Controls.Add(this.textBox_LineTagLayer);
            this.groupBox_Single.Controls.Add(this.button_SelLineTagLayer);
            // 
            // label_TextLayer
            // 
            this.label_TextLayer.AutoSize = true;
            this.label_TextLayer.Location = new System.Drawing.Point(12, 80);
            this.label_TextLayer.Name = "label_TextLayer";
            this.label_TextLayer.Text = "文字标签层：";
            // 
            // textBox_TextLayer
            // 
            this.textBox_TextLayer.Location = new System.Drawing.Point(110, 76);
            this.textBox_TextLayer.Name = "textBox_TextLayer";
            this.textBox_TextLayer.ReadOnly = true;
            this.textBox_TextLayer.Size = new System.Drawing.Size(180, 21);
            this.textBox_TextLayer.TabIndex = 4;
            // 
            // button_SelTextLayer
            // 
            this.button_SelTextLayer.Location = new System.Drawing.Point(296, 75);
            this.button_SelTextLayer.Name = "button_SelTextLayer";
            this.button_SelTextLayer.Size = new System.Drawing.Size(50, 23);
            this.button_SelTextLayer.TabIndex = 5;
            this.button_SelTextLayer.Text = "选择";
            this.button_SelTextLayer.UseVisualStyleBackColor = true;
            this.button_SelTextLayer.Click += new System.EventHandler(this.button_SelCTTextLayer_Click);
            this.groupBox_Single.Controls.Add(this.label_TextLayer);
            this.groupBox_Single.Controls.Add(this.textBox_TextLayer);
            this.groupBox_Single.Controls.Add(this.button_SelTextLayer);
            // 
            // panel_ZH
            // 
            this.panel_ZH.Controls.Add(this.groupBox_Box);
            this.panel_ZH.Location = new System.Drawing.Point(12, 156);
            this.panel_ZH.Name = "panel_ZH";
            this.panel_ZH.Size = new System.Drawing.Size(360, 116);
            this.panel_ZH.TabIndex = 3;
            // 
            // groupBox_Box
            // 
            this.groupBox_Box.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_Box.Name = "groupBox_Box";
            this.groupBox_Box.TabIndex = 0;
            this.groupBox_Box.TabStop = false;
            this.groupBox_Box.Text = "块";
            // 
            // label_BoxLayer
            // 
            this.label_BoxLayer.AutoSize = true;
            this.label_BoxLayer.Location = new System.Drawing.Point(12, 24);
            this.label_BoxLayer.Name = "label_BoxLayer";
            this.label_BoxLayer.Text = "块图层：";
            // 
            // textBox_BoxLayer
            // 
            this.textBox_BoxLayer.Location = new System.Drawing.Point(110, 20);
            this.textBox_BoxLayer.Name = "textBox_BoxLayer";
            this.textBox_BoxLayer.ReadOnly = true;
            this.textBox_BoxLayer.Size = new System.Drawing.Size(180, 21);
            this.textBox_BoxLayer.TabIndex = 0;
            // 
            // button_SelBoxLayer
            // 
            this.button_SelBoxLayer.Location = new System.Drawing.Point(296, 19);
            this.button_SelBoxLayer.Name = "button_SelBoxLayer";
            this.button_SelBoxLayer.Size = new System.Drawing.Size(50, 23);
            this.button_SelBoxLayer.TabIndex = 1;
            this.button_SelBoxLayer.Text = "选择";
            this.button_SelBoxLayer.UseVisualStyleBackColor = true;
            this.button_SelBoxLayer.Click += new System.EventHandler(this.button_SelCTBoxLayer_Click);
            this.groupBox_Box.Controls.Add(this.label_BoxLayer);
            this.groupBox_Box.Controls.Add(this.textBox_BoxLayer);
            this.groupBox_Box.Controls.Add(this.button_SelBoxLayer);
            // 
            // label_BoxLineTagLayer
            // 
            this.label_BoxLineTagLayer.AutoSize = true;
            this.label_BoxLineTagLayer.Location = new System.Drawing.Point(12, 52);
            this.label_BoxLineTagLayer.Name = "label_BoxLineTagLayer";
            this.label_BoxLineTagLayer.Text = "块线标签层：";
            // 
            // textBox_BoxLineTagLayer
            // 
            this.textBox_BoxLineTagLayer.Location = new System.Drawing.Point(110, 48);
            this.textBox_BoxLineTagLayer.Name = "textBox_BoxLineTagLayer";
            this.textBox_BoxLineTagLayer.ReadOnly = true;
            this.textBox_BoxLineTagLayer.Size = new System.Drawing.Size(180, 21);
            this.textBox_BoxLineTagLayer.TabIndex = 2;
            // 
            // button_SelBoxLineTagLayer
            // 
            this.button_SelBoxLineTagLayer.Location = new System.Drawing.Point(296, 47);
            this.button_SelBoxLineTagLayer.Name = "button_SelBoxLineTagLayer";
            this.button_SelBoxLineTagLayer.Size = new System.Drawing.Size(50, 23);
            this.button_SelBoxLineTagLayer.TabIndex = 3;
            this.button_SelBoxLineTagLayer.Text = "选择";
            this.button_SelBoxLineTagLayer.UseVisualStyleBackColor = true;
            this.button_SelBoxLineTagLayer.Click += new System.EventHandler(this.button_SelCTBoxLineTagLayer_Click);
            this.groupBox_Box.Controls.Add(this.label_BoxLineTagLayer);
            this.groupBox_Box.Controls.Add(this.textBox_BoxLineTagLayer);
            this.groupBox_Box.Controls.Add(this.button_SelBoxLineTagLayer);
            // 
            // label_BoxTextTagLayer
            // 
            this.label_BoxTextTagLayer.AutoSize = true;
            this.label_BoxTextTagLayer.Location = new System.Drawing.Point(12, 80);
            this.label_BoxTextTagLayer.Name = "label_BoxTextTagLayer";
            this.label_BoxTextTagLayer.Text = "块文字标签层：";
            // 
            // textBox_BoxTextTagLayer
            // 
            this.textBox_BoxTextTagLayer.Location = new System.Drawing.Point(110, 76);
            this.textBox_BoxTextTagLayer.Name = "textBox_BoxTextTagLayer";
            this.textBox_BoxTextTagLayer.ReadOnly = true;
            this.textBox_BoxTextTagLayer.Size = new System.Drawing.Size(180, 21);
            this.textBox_BoxTextTagLayer.TabIndex = 4;
            // 
            // button_SelBoxText
            // 
            this.button_SelBoxText.Location = new System.Drawing.Point(296, 75);
            this.button_SelBoxText.Name = "button_SelBoxText";
            this.button_SelBoxText.Size = new System.Drawing.Size(50, 23);
            this.button_SelBoxText.TabIndex = 5;
            this.button_SelBoxText.Text = "选择";
            this.button_SelBoxText.UseVisualStyleBackColor = true;
            this.button_SelBoxText.Click += new System.EventHandler(this.button_SelBoxText_Click);
            this.groupBox_Box.Controls.Add(this.label_BoxTextTagLayer);
            this.groupBox_Box.Controls.Add(this.textBox_BoxTextTagLayer);
            this.groupBox_Box.Controls.Add(this.button_SelBoxText);
            // 
            // button_ClearLayer
            // 
            this.button_ClearLayer.Location = new System.Drawing.Point(12, 282);
            this.button_ClearLayer.Name = "button_ClearLayer";
            this.button_ClearLayer.Size = new System.Drawing.Size(90, 25);
            this.button_ClearLayer.TabIndex = 4;
            this.button_ClearLayer.Text = "清除图层";
            this.button_ClearLayer.UseVisualStyleBackColor = true;
            this.button_ClearLayer.Click += new System.EventHandler(this.button_ClearLayer_Click);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(200, 282);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(80, 25);
            this.button_OK.TabIndex = 5;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(292, 282);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(80, 25);
            this.button_Cancel.TabIndex = 6;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // FormFoundation
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 318);
            this.Controls.Add(this.radioButton_Line);
            this.Controls.Add(this.radioButton_Block);
            this.Controls.Add(this.groupBox_Single);
            this.Controls.Add(this.panel_ZH);
            this.Controls.Add(this.button_ClearLayer);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFoundation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "基础建模";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCT_FormClosed);
            this.Load += new System.EventHandler(this.FormCT_Load);
            this.groupBox_Single.ResumeLayout(false);
            this.groupBox_Single.PerformLayout();
            this.groupBox_Box.ResumeLayout(false);
            this.groupBox_Box.PerformLayout();
            this.panel_ZH.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
