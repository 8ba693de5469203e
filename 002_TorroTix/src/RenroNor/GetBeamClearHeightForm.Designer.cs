namespace RenroNor
{
    partial class GetBeamClearHeightForm
    {
        /// <summary>
        /// The spreadsheet of user clear heights: the saved Excel path.
        /// </summary>
        public string FilePath
        {
            get { return Properties.Settings.Default.BeamClearHeightExcelPath; }
        }

        /// <summary>
        /// The Excel path shown in the form.
        /// </summary>
        public string ExcelPath
        {
            get { return str_ExcelPath; }
        }

        /// <summary>
        /// The limit height (mm) saved by OK; -1 or less means no limit.
        /// </summary>
        public double FormHeight
        {
            get { return Properties.Settings.Default.LimitHeight; }
        }

        /// <summary>
        /// Manual choice of the start levels (rb_Hand).
        /// </summary>
        public bool isManual
        {
            get { return IsHand; }
        }

        /// <summary>
        /// Write the section size (cb_size, saved as BeamClearHeightInsideSize).
        /// </summary>
        public bool isSize
        {
            get { return Properties.Settings.Default.BeamClearHeightInsideSize; }
        }

        /// <summary>
        /// Write the top elevation (cb_hight, saved as BeamClearHeightUp).
        /// </summary>
        public bool isElevation
        {
            get { return Properties.Settings.Default.BeamClearHeightUp; }
        }

        /// <summary>
        /// Write the bottom elevation (cb_elev, saved as BeamClearHeightDown).
        /// </summary>
        public bool isBottomElevation
        {
            get { return Properties.Settings.Default.BeamClearHeightDown; }
        }

        /// <summary>
        /// Keep the documents open to go on with their beams (cb_IsShowAll: show all beams).
        /// </summary>
        public bool isKeepWorkingOnProperties
        {
            get { return IsShowAll; }
        }

        /// <summary>
        /// Write the results back to the Excel list (radioButton_Excel).
        /// </summary>
        public bool isBackwards
        {
            get { return radioButton_Excel != null && radioButton_Excel.Checked; }
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.rb_Hand = new System.Windows.Forms.RadioButton();
            this.rb_Level = new System.Windows.Forms.RadioButton();
            this.checkedListBox_Level = new System.Windows.Forms.CheckedListBox();
            this.btn_All = new System.Windows.Forms.Button();
            this.btn_Invert = new System.Windows.Forms.Button();
            this.btn_None = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_LimitH = new System.Windows.Forms.TextBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.cb_Documents = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_MaxH = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_ExcelPath = new System.Windows.Forms.Button();
            this.ofd_ExcelPath = new System.Windows.Forms.OpenFileDialog();
            this.fbd_ExcelFilePath = new System.Windows.Forms.FolderBrowserDialog();
            this.t1 = new CalreRen.UI.GroupBoxRound();
            this.cb_size = new System.Windows.Forms.RadioButton();
            this.cb_hight = new System.Windows.Forms.RadioButton();
            this.cb_elev = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.textBox_ExcelPath = new System.Windows.Forms.TextBox();
            this.groupBox_BeamSet = new CalreRen.UI.GroupBoxRound();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButton_All = new System.Windows.Forms.RadioButton();
            this.radioButton_Excel = new System.Windows.Forms.RadioButton();
            this.radioButton_Text = new System.Windows.Forms.RadioButton();
            this.cb_IsShowAll = new System.Windows.Forms.CheckBox();
            this.checkBox_MarkLowBeam = new System.Windows.Forms.CheckBox();
            this.pictureBox_Mark = new System.Windows.Forms.PictureBox();
            this.label_Line = new System.Windows.Forms.Label();
            this.t1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox_BeamSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Mark)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 15);
            this.label3.Name = "label3";
            this.label3.Text = "文档：";
            // 
            // cb_Documents
            // 
            this.cb_Documents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Documents.Location = new System.Drawing.Point(60, 12);
            this.cb_Documents.Name = "cb_Documents";
            this.cb_Documents.Size = new System.Drawing.Size(380, 20);
            this.cb_Documents.TabIndex = 0;
            this.cb_Documents.SelectedIndexChanged += new System.EventHandler(this.cb_Documents_SelectedIndexChanged);
            // 
            // rb_Hand
            // 
            this.rb_Hand.AutoSize = true;
            this.rb_Hand.Location = new System.Drawing.Point(14, 44);
            this.rb_Hand.Name = "rb_Hand";
            this.rb_Hand.TabIndex = 1;
            this.rb_Hand.Text = "手动选择始发层";
            this.rb_Hand.CheckedChanged += new System.EventHandler(this.rb_Hand_CheckedChanged);
            // 
            // rb_Level
            // 
            this.rb_Level.AutoSize = true;
            this.rb_Level.Location = new System.Drawing.Point(150, 44);
            this.rb_Level.Name = "rb_Level";
            this.rb_Level.TabIndex = 2;
            this.rb_Level.Text = "按标高";
            // 
            // checkedListBox_Level
            // 
            this.checkedListBox_Level.CheckOnClick = true;
            this.checkedListBox_Level.Location = new System.Drawing.Point(14, 70);
            this.checkedListBox_Level.Name = "checkedListBox_Level";
            this.checkedListBox_Level.Size = new System.Drawing.Size(330, 148);
            this.checkedListBox_Level.TabIndex = 3;
            // 
            // btn_All
            // 
            this.btn_All.Location = new System.Drawing.Point(356, 70);
            this.btn_All.Name = "btn_All";
            this.btn_All.Size = new System.Drawing.Size(84, 26);
            this.btn_All.TabIndex = 4;
            this.btn_All.Text = "全选";
            this.btn_All.Click += new System.EventHandler(this.btn_All_Click);
            // 
            // btn_Invert
            // 
            this.btn_Invert.Location = new System.Drawing.Point(356, 102);
            this.btn_Invert.Name = "btn_Invert";
            this.btn_Invert.Size = new System.Drawing.Size(84, 26);
            this.btn_Invert.TabIndex = 5;
            this.btn_Invert.Text = "反选";
            this.btn_Invert.Click += new System.EventHandler(this.btn_Invert_Click);
            // 
            // btn_None
            // 
            this.btn_None.Location = new System.Drawing.Point(356, 134);
            this.btn_None.Name = "btn_None";
            this.btn_None.Size = new System.Drawing.Size(84, 26);
            this.btn_None.TabIndex = 6;
            this.btn_None.Text = "全不选";
            this.btn_None.Click += new System.EventHandler(this.btn_None_Click);
            // 
            // t1
            // 
            this.t1.Controls.Add(this.cb_size);
            this.t1.Controls.Add(this.cb_hight);
            this.t1.Controls.Add(this.cb_elev);
            this.t1.Location = new System.Drawing.Point(14, 228);
            this.t1.Name = "t1";
            this.t1.Size = new System.Drawing.Size(426, 50);
            this.t1.TabIndex = 7;
            this.t1.Text = "标注内容";
            // 
            // cb_size
            // 
            this.cb_size.AutoSize = true;
            this.cb_size.Location = new System.Drawing.Point(10, 20);
            this.cb_size.Name = "cb_size";
            this.cb_size.Text = "梁净高";
            // 
            // cb_hight
            // 
            this.cb_hight.AutoSize = true;
            this.cb_hight.Location = new System.Drawing.Point(140, 20);
            this.cb_hight.Name = "cb_hight";
            this.cb_hight.Text = "梁顶标高";
            this.cb_hight.CheckedChanged += new System.EventHandler(this.cb_hight_CheckedChanged);
            // 
            // cb_elev
            // 
            this.cb_elev.AutoSize = true;
            this.cb_elev.Location = new System.Drawing.Point(270, 20);
            this.cb_elev.Name = "cb_elev";
            this.cb_elev.Text = "梁底标高";
            // 
            // groupBox_BeamSet
            // 
            this.groupBox_BeamSet.Controls.Add(this.label1);
            this.groupBox_BeamSet.Controls.Add(this.radioButton_All);
            this.groupBox_BeamSet.Controls.Add(this.radioButton_Excel);
            this.groupBox_BeamSet.Controls.Add(this.radioButton_Text);
            this.groupBox_BeamSet.Location = new System.Drawing.Point(14, 284);
            this.groupBox_BeamSet.Name = "groupBox_BeamSet";
            this.groupBox_BeamSet.Size = new System.Drawing.Size(426, 50);
            this.groupBox_BeamSet.TabIndex = 8;
            this.groupBox_BeamSet.Text = "梁范围";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Text = "计算：";
            // 
            // radioButton_All
            // 
            this.radioButton_All.AutoSize = true;
            this.radioButton_All.Checked = true;
            this.radioButton_All.Location = new System.Drawing.Point(60, 20);
            this.radioButton_All.Name = "radioButton_All";
            this.radioButton_All.Text = "所有梁";
            // 
            // radioButton_Excel
            // 
            this.radioButton_Excel.AutoSize = true;
            this.radioButton_Excel.Location = new System.Drawing.Point(170, 20);
            this.radioButton_Excel.Name = "radioButton_Excel";
            this.radioButton_Excel.Text = "Excel列表";
            // 
            // radioButton_Text
            // 
            this.radioButton_Text.AutoSize = true;
            this.radioButton_Text.Location = new System.Drawing.Point(290, 20);
            this.radioButton_Text.Name = "radioButton_Text";
            this.radioButton_Text.Text = "模型文字";
            this.radioButton_Text.CheckedChanged += new System.EventHandler(this.radioButton_Text_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox_ExcelPath);
            this.groupBox1.Controls.Add(this.btn_ExcelPath);
            this.groupBox1.Location = new System.Drawing.Point(14, 340);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(426, 50);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.Text = "Excel路径";
            // 
            // textBox_ExcelPath
            // 
            this.textBox_ExcelPath.Location = new System.Drawing.Point(10, 20);
            this.textBox_ExcelPath.Name = "textBox_ExcelPath";
            this.textBox_ExcelPath.ReadOnly = true;
            this.textBox_ExcelPath.Size = new System.Drawing.Size(320, 21);
            // 
            // btn_ExcelPath
            // 
            this.btn_ExcelPath.Location = new System.Drawing.Point(336, 18);
            this.btn_ExcelPath.Name = "btn_ExcelPath";
            this.btn_ExcelPath.Size = new System.Drawing.Size(80, 24);
            this.btn_ExcelPath.Text = "浏览...";
            this.btn_ExcelPath.Click += new System.EventHandler(this.btn_ExcelPath_Click);
            // 
            // ofd_ExcelPath
            // 
            this.ofd_ExcelPath.Filter = "Excel|*.xlsx;*.xls";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 402);
            this.label2.Name = "label2";
            this.label2.Text = "限制高度(mm)：";
            // 
            // tb_LimitH
            // 
            this.tb_LimitH.Location = new System.Drawing.Point(110, 398);
            this.tb_LimitH.Name = "tb_LimitH";
            this.tb_LimitH.Size = new System.Drawing.Size(90, 21);
            this.tb_LimitH.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(220, 402);
            this.label4.Name = "label4";
            this.label4.Text = "最大高度：";
            // 
            // tb_MaxH
            // 
            this.tb_MaxH.Location = new System.Drawing.Point(290, 398);
            this.tb_MaxH.Name = "tb_MaxH";
            this.tb_MaxH.Size = new System.Drawing.Size(90, 21);
            this.tb_MaxH.TabIndex = 11;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(386, 402);
            this.label5.Name = "label5";
            this.label5.Text = "mm";
            // 
            // cb_IsShowAll
            // 
            this.cb_IsShowAll.AutoSize = true;
            this.cb_IsShowAll.Location = new System.Drawing.Point(14, 430);
            this.cb_IsShowAll.Name = "cb_IsShowAll";
            this.cb_IsShowAll.TabIndex = 12;
            this.cb_IsShowAll.Text = "显示所有梁";
            // 
            // checkBox_MarkLowBeam
            // 
            this.checkBox_MarkLowBeam.AutoSize = true;
            this.checkBox_MarkLowBeam.Location = new System.Drawing.Point(150, 430);
            this.checkBox_MarkLowBeam.Name = "checkBox_MarkLowBeam";
            this.checkBox_MarkLowBeam.TabIndex = 13;
            this.checkBox_MarkLowBeam.Text = "标记低梁";
            // 
            // pictureBox_Mark
            // 
            this.pictureBox_Mark.BackColor = System.Drawing.Color.Red;
            this.pictureBox_Mark.Location = new System.Drawing.Point(240, 432);
            this.pictureBox_Mark.Name = "pictureBox_Mark";
            this.pictureBox_Mark.Size = new System.Drawing.Size(14, 14);
            // 
            // label_Line
            // 
            this.label_Line.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_Line.Location = new System.Drawing.Point(14, 458);
            this.label_Line.Name = "label_Line";
            this.label_Line.Size = new System.Drawing.Size(426, 2);
            // 
            // btn_OK
            // 
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(256, 470);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(88, 28);
            this.btn_OK.TabIndex = 14;
            this.btn_OK.Text = "确定";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(352, 470);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(88, 28);
            this.btn_Cancel.TabIndex = 15;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // GetBeamClearHeightForm
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(454, 510);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cb_Documents);
            this.Controls.Add(this.rb_Hand);
            this.Controls.Add(this.rb_Level);
            this.Controls.Add(this.checkedListBox_Level);
            this.Controls.Add(this.btn_All);
            this.Controls.Add(this.btn_Invert);
            this.Controls.Add(this.btn_None);
            this.Controls.Add(this.t1);
            this.Controls.Add(this.groupBox_BeamSet);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tb_LimitH);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tb_MaxH);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cb_IsShowAll);
            this.Controls.Add(this.checkBox_MarkLowBeam);
            this.Controls.Add(this.pictureBox_Mark);
            this.Controls.Add(this.label_Line);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GetBeamClearHeightForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "梁高计算";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.GetBeamClearHeightForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.GetBeamClearHeightForm_Load);
            this.t1.ResumeLayout(false);
            this.t1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_BeamSet.ResumeLayout(false);
            this.groupBox_BeamSet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Mark)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
