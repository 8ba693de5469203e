namespace ModelingTools
{
    partial class FormFlue
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.BoxLength = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.BoxWidth = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.BoxThickness = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbBottomLevels = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbTopLevels = new System.Windows.Forms.ComboBox();
            this.btPut = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "长度(mm)";
            // 
            // BoxLength
            // 
            this.BoxLength.Location = new System.Drawing.Point(90, 12);
            this.BoxLength.Name = "BoxLength";
            this.BoxLength.Size = new System.Drawing.Size(120, 21);
            this.BoxLength.Text = "400";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Text = "宽度(mm)";
            // 
            // BoxWidth
            // 
            this.BoxWidth.Location = new System.Drawing.Point(90, 39);
            this.BoxWidth.Name = "BoxWidth";
            this.BoxWidth.Size = new System.Drawing.Size(120, 21);
            this.BoxWidth.Text = "300";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.Text = "厚度(mm)";
            // 
            // BoxThickness
            // 
            this.BoxThickness.Location = new System.Drawing.Point(90, 66);
            this.BoxThickness.Name = "BoxThickness";
            this.BoxThickness.Size = new System.Drawing.Size(120, 21);
            this.BoxThickness.Text = "20";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.Text = "底部标高";
            // 
            // cbBottomLevels
            // 
            this.cbBottomLevels.Location = new System.Drawing.Point(90, 93);
            this.cbBottomLevels.Name = "cbBottomLevels";
            this.cbBottomLevels.Size = new System.Drawing.Size(120, 20);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 123);
            this.label5.Name = "label5";
            this.label5.Text = "顶部标高";
            // 
            // cbTopLevels
            // 
            this.cbTopLevels.Location = new System.Drawing.Point(90, 120);
            this.cbTopLevels.Name = "cbTopLevels";
            this.cbTopLevels.Size = new System.Drawing.Size(120, 20);
            // 
            // btPut
            // 
            this.btPut.Location = new System.Drawing.Point(90, 150);
            this.btPut.Name = "btPut";
            this.btPut.Size = new System.Drawing.Size(120, 25);
            this.btPut.Text = "放置烟道";
            this.btPut.Click += new System.EventHandler(this.btPut_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(12, 185);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(198, 60);
            // 
            // FormFlue
            // 
            this.AcceptButton = this.btPut;
            this.ClientSize = new System.Drawing.Size(224, 257);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BoxLength);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BoxWidth);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.BoxThickness);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbBottomLevels);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbTopLevels);
            this.Controls.Add(this.btPut);
            this.Controls.Add(this.richTextBox1);
            this.Name = "FormFlue";
            this.Text = "烟道";
            this.Load += new System.EventHandler(this.FormFlue_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormFlue_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
