namespace TorroTix
{
    partial class FormDWGFamilySource
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label_height = new System.Windows.Forms.Label();
            this.cbWidthParameter = new System.Windows.Forms.ComboBox();
            this.cbLengthParameter = new System.Windows.Forms.ComboBox();
            this.cbHeightParameter = new System.Windows.Forms.ComboBox();
            this.comboBox_Diameter = new System.Windows.Forms.ComboBox();
            this.cbLoadedFamilies = new System.Windows.Forms.ComboBox();
            this.tbTypeFormula = new System.Windows.Forms.TextBox();
            this.tbFamilyName = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.rbLoadedFamily = new System.Windows.Forms.RadioButton();
            this.rbRfaFile = new System.Windows.Forms.RadioButton();
            this.radioButton_Circle = new System.Windows.Forms.RadioButton();
            this.radioButton_Rect = new System.Windows.Forms.RadioButton();
            this.radioButton_GradeMulti = new System.Windows.Forms.RadioButton();
            this.radioButton_GradeSingle = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.groupBox2 = new CalreRen.UI.GroupBoxRound();
            this.groupBox_Grade = new CalreRen.UI.GroupBoxRound();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox_Grade.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbLoadedFamily
            // 
            this.rbLoadedFamily.Location = new System.Drawing.Point(12, 22);
            this.rbLoadedFamily.Name = "rbLoadedFamily";
            this.rbLoadedFamily.Text = "项目中已加载的族";
            this.rbLoadedFamily.AutoSize = true;
            this.rbLoadedFamily.Checked = true;
            this.rbLoadedFamily.TabStop = true;
            this.rbLoadedFamily.Click += new System.EventHandler(this.rbLoadedFamily_RadioClick);
            this.groupBox1.Controls.Add(this.rbLoadedFamily);
            // 
            // cbLoadedFamilies
            // 
            this.cbLoadedFamilies.Location = new System.Drawing.Point(150, 20);
            this.cbLoadedFamilies.Name = "cbLoadedFamilies";
            this.cbLoadedFamilies.Size = new System.Drawing.Size(260, 20);
            this.cbLoadedFamilies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLoadedFamilies.SelectedIndexChanged += new System.EventHandler(this.cbLoadedFamilies_SelectedIndexChanged);
            this.groupBox1.Controls.Add(this.cbLoadedFamilies);
            // 
            // rbRfaFile
            // 
            this.rbRfaFile.Location = new System.Drawing.Point(12, 52);
            this.rbRfaFile.Name = "rbRfaFile";
            this.rbRfaFile.Text = "族文件";
            this.rbRfaFile.AutoSize = true;
            this.rbRfaFile.Click += new System.EventHandler(this.rbRfaFile_RadioClick);
            this.groupBox1.Controls.Add(this.rbRfaFile);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(90, 54);
            this.label11.Name = "label11";
            this.label11.Text = "文件：";
            this.label11.AutoSize = true;
            this.groupBox1.Controls.Add(this.label11);
            // 
            // tbFamilyName
            // 
            this.tbFamilyName.Location = new System.Drawing.Point(150, 50);
            this.tbFamilyName.Name = "tbFamilyName";
            this.tbFamilyName.Size = new System.Drawing.Size(200, 21);
            this.tbFamilyName.Enabled = false;
            this.groupBox1.Controls.Add(this.tbFamilyName);
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Location = new System.Drawing.Point(356, 49);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(54, 23);
            this.btnSelectFile.Text = "浏览";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            this.groupBox1.Controls.Add(this.btnSelectFile);
            // 
            // radioButton_Rect
            // 
            this.radioButton_Rect.Location = new System.Drawing.Point(12, 22);
            this.radioButton_Rect.Name = "radioButton_Rect";
            this.radioButton_Rect.Text = "矩形截面";
            this.radioButton_Rect.AutoSize = true;
            this.radioButton_Rect.Checked = true;
            this.radioButton_Rect.TabStop = true;
            this.radioButton_Rect.CheckedChanged += new System.EventHandler(this.radioButton_Rect_CheckedChanged);
            this.groupBox2.Controls.Add(this.radioButton_Rect);
            // 
            // radioButton_Circle
            // 
            this.radioButton_Circle.Location = new System.Drawing.Point(120, 22);
            this.radioButton_Circle.Name = "radioButton_Circle";
            this.radioButton_Circle.Text = "圆形截面";
            this.radioButton_Circle.AutoSize = true;
            this.radioButton_Circle.CheckedChanged += new System.EventHandler(this.radioButton_Circle_CheckedChanged);
            this.groupBox2.Controls.Add(this.radioButton_Circle);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 54);
            this.label1.Name = "label1";
            this.label1.Text = "宽度参数：";
            this.label1.AutoSize = true;
            this.groupBox2.Controls.Add(this.label1);
            // 
            // cbWidthParameter
            // 
            this.cbWidthParameter.Location = new System.Drawing.Point(120, 50);
            this.cbWidthParameter.Name = "cbWidthParameter";
            this.cbWidthParameter.Size = new System.Drawing.Size(140, 20);
            this.groupBox2.Controls.Add(this.cbWidthParameter);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 82);
            this.label2.Name = "label2";
            this.label2.Text = "长度参数：";
            this.label2.AutoSize = true;
            this.groupBox2.Controls.Add(this.label2);
            // 
            // cbLengthParameter
            // 
            this.cbLengthParameter.Location = new System.Drawing.Point(120, 78);
            this.cbLengthParameter.Name = "cbLengthParameter";
            this.cbLengthParameter.Size = new System.Drawing.Size(140, 20);
            this.groupBox2.Controls.Add(this.cbLengthParameter);
            // 
            // label_height
            // 
            this.label_height.Location = new System.Drawing.Point(12, 110);
            this.label_height.Name = "label_height";
            this.label_height.Text = "高度参数：";
            this.label_height.AutoSize = true;
            this.groupBox2.Controls.Add(this.label_height);
            // 
            // cbHeightParameter
            // 
            this.cbHeightParameter.Location = new System.Drawing.Point(120, 106);
            this.cbHeightParameter.Name = "cbHeightParameter";
            this.cbHeightParameter.Size = new System.Drawing.Size(140, 20);
            this.groupBox2.Controls.Add(this.cbHeightParameter);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(270, 54);
            this.label14.Name = "label14";
            this.label14.Text = "直径参数：";
            this.label14.AutoSize = true;
            this.groupBox2.Controls.Add(this.label14);
            // 
            // comboBox_Diameter
            // 
            this.comboBox_Diameter.Location = new System.Drawing.Point(340, 50);
            this.comboBox_Diameter.Name = "comboBox_Diameter";
            this.comboBox_Diameter.Size = new System.Drawing.Size(70, 20);
            this.comboBox_Diameter.Enabled = false;
            this.groupBox2.Controls.Add(this.comboBox_Diameter);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 142);
            this.label3.Name = "label3";
            this.label3.Text = "类型名称公式：";
            this.label3.AutoSize = true;
            this.groupBox2.Controls.Add(this.label3);
            // 
            // tbTypeFormula
            // 
            this.tbTypeFormula.Location = new System.Drawing.Point(120, 138);
            this.tbTypeFormula.Name = "tbTypeFormula";
            this.tbTypeFormula.Size = new System.Drawing.Size(290, 21);
            this.tbTypeFormula.Text = "new_";
            this.groupBox2.Controls.Add(this.tbTypeFormula);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(12, 170);
            this.label12.Name = "label12";
            this.label12.Text = "截面大小 =";
            this.label12.AutoSize = true;
            this.groupBox2.Controls.Add(this.label12);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(90, 170);
            this.label15.Name = "label15";
            this.label15.Text = "宽";
            this.label15.AutoSize = true;
            this.groupBox2.Controls.Add(this.label15);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(120, 170);
            this.label16.Name = "label16";
            this.label16.Text = "×";
            this.label16.AutoSize = true;
            this.groupBox2.Controls.Add(this.label16);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(140, 170);
            this.label17.Name = "label17";
            this.label17.Text = "长";
            this.label17.AutoSize = true;
            this.groupBox2.Controls.Add(this.label17);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(170, 170);
            this.label4.Name = "label4";
            this.label4.Text = "×";
            this.label4.AutoSize = true;
            this.groupBox2.Controls.Add(this.label4);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(190, 170);
            this.label19.Name = "label19";
            this.label19.Text = "高";
            this.label19.AutoSize = true;
            this.groupBox2.Controls.Add(this.label19);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(220, 170);
            this.label20.Name = "label20";
            this.label20.Text = "(mm)";
            this.label20.AutoSize = true;
            this.groupBox2.Controls.Add(this.label20);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(270, 82);
            this.label18.Name = "label18";
            this.label18.Text = "参数取自族";
            this.label18.AutoSize = true;
            this.groupBox2.Controls.Add(this.label18);
            // 
            // radioButton_GradeSingle
            // 
            this.radioButton_GradeSingle.Location = new System.Drawing.Point(12, 22);
            this.radioButton_GradeSingle.Name = "radioButton_GradeSingle";
            this.radioButton_GradeSingle.Text = "单一等级";
            this.radioButton_GradeSingle.AutoSize = true;
            this.radioButton_GradeSingle.Checked = true;
            this.radioButton_GradeSingle.TabStop = true;
            this.groupBox_Grade.Controls.Add(this.radioButton_GradeSingle);
            // 
            // radioButton_GradeMulti
            // 
            this.radioButton_GradeMulti.Location = new System.Drawing.Point(12, 48);
            this.radioButton_GradeMulti.Name = "radioButton_GradeMulti";
            this.radioButton_GradeMulti.Text = "多等级";
            this.radioButton_GradeMulti.AutoSize = true;
            this.groupBox_Grade.Controls.Add(this.radioButton_GradeMulti);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 9);
            this.label5.Name = "label5";
            this.label5.Text = "族来源";
            this.label5.AutoSize = true;
            this.Controls.Add(this.label5);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 112);
            this.label6.Name = "label6";
            this.label6.Text = "截面参数";
            this.label6.AutoSize = true;
            this.Controls.Add(this.label6);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(440, 112);
            this.label7.Name = "label7";
            this.label7.Text = "防火等级";
            this.label7.AutoSize = true;
            this.Controls.Add(this.label7);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 330);
            this.label8.Name = "label8";
            this.label8.Text = "类型名称中 new_ 之后为截面大小";
            this.label8.AutoSize = true;
            this.Controls.Add(this.label8);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 350);
            this.label9.Name = "label9";
            this.label9.Text = "";
            this.label9.AutoSize = true;
            this.Controls.Add(this.label9);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(12, 370);
            this.label10.Name = "label10";
            this.label10.Text = "";
            this.label10.AutoSize = true;
            this.Controls.Add(this.label10);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(452, 360);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Controls.Add(this.btnOK);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(534, 360);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.Controls.Add(this.btnCancel);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(12, 28);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(420, 82);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "族来源";
            this.Controls.Add(this.groupBox1);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(12, 130);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(420, 196);
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "截面参数";
            this.Controls.Add(this.groupBox2);
            // 
            // groupBox_Grade
            // 
            this.groupBox_Grade.Location = new System.Drawing.Point(440, 130);
            this.groupBox_Grade.Name = "groupBox_Grade";
            this.groupBox_Grade.Size = new System.Drawing.Size(170, 80);
            this.groupBox_Grade.TabStop = false;
            this.groupBox_Grade.Text = "防火等级";
            this.Controls.Add(this.groupBox_Grade);
            // 
            // FormDWGFamilySource
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(622, 396);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDWGFamilySource";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "型材族来源";
            this.Load += new System.EventHandler(this.FormDWGFamilySource_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox_Grade.ResumeLayout(false);
            this.groupBox_Grade.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
