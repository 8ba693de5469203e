namespace MepLineTag
{
    partial class MepLineTagForm
    {
        /// <summary>
        /// The layout in its plainest form: tag and MEP type lists, the single/batch choice with
        /// its two buttons, and the tag direction.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new CalreRen.UI.SearchComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox2 = new CalreRen.UI.SearchComboBox();
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox2 = new CalreRen.UI.GroupBoxRound();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Text = "标记类型";
            // comboBox1
            this.comboBox1.Location = new System.Drawing.Point(90, 20);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(180, 20);
            // label4
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 54);
            this.label4.Name = "label4";
            this.label4.Text = "管线类型";
            // comboBox2
            this.comboBox2.Location = new System.Drawing.Point(90, 50);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(180, 20);
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 84);
            this.label3.Name = "label3";
            this.label3.Text = "距离";
            // textBox1
            this.textBox1.Location = new System.Drawing.Point(90, 80);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(180, 21);
            // label6
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 114);
            this.label6.Name = "label6";
            this.label6.Text = "间距";
            // textBox2
            this.textBox2.Location = new System.Drawing.Point(90, 110);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(180, 21);
            // groupBox1
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBox2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.textBox2);
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(284, 145);
            this.groupBox1.Text = "标记设置";
            // radioButton4
            this.radioButton4.AutoSize = true;
            this.radioButton4.Checked = true;
            this.radioButton4.Location = new System.Drawing.Point(12, 22);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Text = "水平";
            // radioButton3
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(100, 22);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Text = "垂直向下";
            // radioButton5
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(190, 22);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Text = "垂直向上";
            // groupBox2
            this.groupBox2.Controls.Add(this.radioButton4);
            this.groupBox2.Controls.Add(this.radioButton3);
            this.groupBox2.Controls.Add(this.radioButton5);
            this.groupBox2.Location = new System.Drawing.Point(10, 160);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(284, 52);
            this.groupBox2.Text = "标记方向";
            // radioButton1
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(22, 222);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Text = "单独创建";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // radioButton2
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(150, 222);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Text = "批量创建";
            // button1
            this.button1.Location = new System.Drawing.Point(22, 250);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(110, 26);
            this.button1.Text = "单独创建";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // button2
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(150, 250);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(110, 26);
            this.button2.Text = "批量创建";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // MepLineTagForm
            this.ClientSize = new System.Drawing.Size(304, 288);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MepLineTagForm";
            this.Text = "Tag";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MepLineTagForm_FormClosed);
            this.Load += new System.EventHandler(this.MepLineTagForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
