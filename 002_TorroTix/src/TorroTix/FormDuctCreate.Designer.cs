namespace TorroTix
{
    partial class FormDuctCreate
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBoxRound1 = new CalreRen.UI.GroupBoxRound();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox_Level = new CalreRen.UI.SearchComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBox_SystemType = new CalreRen.UI.SearchComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox_DuctType = new CalreRen.UI.SearchComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_FgDefaultHeight = new System.Windows.Forms.TextBox();
            this.groupBoxRound_SideLayer = new CalreRen.UI.GroupBoxRound();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox_DuctAlignType = new System.Windows.Forms.ComboBox();
            this.radioButton_FgDefaultOffset = new System.Windows.Forms.RadioButton();
            this.textBox_FgDefaultOffset = new System.Windows.Forms.TextBox();
            this.radioButton_AllOffset = new System.Windows.Forms.RadioButton();
            this.textBox_FgAllOffset = new System.Windows.Forms.TextBox();
            this.checkBox_LinkDuctFitting = new System.Windows.Forms.CheckBox();
            this.button_GenRevitModel = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.groupBoxRound1.SuspendLayout();
            this.groupBoxRound_SideLayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxRound1
            // 
            this.groupBoxRound1.Controls.Add(this.label12);
            this.groupBoxRound1.Controls.Add(this.comboBox_Level);
            this.groupBoxRound1.Controls.Add(this.label11);
            this.groupBoxRound1.Controls.Add(this.comboBox_SystemType);
            this.groupBoxRound1.Controls.Add(this.label10);
            this.groupBoxRound1.Controls.Add(this.comboBox_DuctType);
            this.groupBoxRound1.Controls.Add(this.label8);
            this.groupBoxRound1.Controls.Add(this.textBox_FgDefaultHeight);
            this.groupBoxRound1.IsCornerRadius = true;
            this.groupBoxRound1.Location = new System.Drawing.Point(12, 12);
            this.groupBoxRound1.Name = "groupBoxRound1";
            this.groupBoxRound1.Size = new System.Drawing.Size(300, 140);
            this.groupBoxRound1.TabIndex = 0;
            this.groupBoxRound1.TabStop = false;
            this.groupBoxRound1.Text = "风管参数";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 26);
            this.label12.Name = "label12";
            this.label12.Text = "楼层：";
            // 
            // comboBox_Level
            // 
            this.comboBox_Level.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Level.Location = new System.Drawing.Point(110, 22);
            this.comboBox_Level.Name = "comboBox_Level";
            this.comboBox_Level.Size = new System.Drawing.Size(175, 20);
            this.comboBox_Level.TabIndex = 0;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 54);
            this.label11.Name = "label11";
            this.label11.Text = "风管系统：";
            // 
            // comboBox_SystemType
            // 
            this.comboBox_SystemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SystemType.Location = new System.Drawing.Point(110, 50);
            this.comboBox_SystemType.Name = "comboBox_SystemType";
            this.comboBox_SystemType.Size = new System.Drawing.Size(175, 20);
            this.comboBox_SystemType.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 82);
            this.label10.Name = "label10";
            this.label10.Text = "风管类型：";
            // 
            // comboBox_DuctType
            // 
            this.comboBox_DuctType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DuctType.Location = new System.Drawing.Point(110, 78);
            this.comboBox_DuctType.Name = "comboBox_DuctType";
            this.comboBox_DuctType.Size = new System.Drawing.Size(175, 20);
            this.comboBox_DuctType.TabIndex = 2;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 110);
            this.label8.Name = "label8";
            this.label8.Text = "默认高度(mm)：";
            // 
            // textBox_FgDefaultHeight
            // 
            this.textBox_FgDefaultHeight.Location = new System.Drawing.Point(110, 106);
            this.textBox_FgDefaultHeight.Name = "textBox_FgDefaultHeight";
            this.textBox_FgDefaultHeight.Size = new System.Drawing.Size(175, 21);
            this.textBox_FgDefaultHeight.TabIndex = 3;
            this.textBox_FgDefaultHeight.Text = "3000";
            // 
            // groupBoxRound_SideLayer
            // 
            this.groupBoxRound_SideLayer.Controls.Add(this.label5);
            this.groupBoxRound_SideLayer.Controls.Add(this.comboBox_DuctAlignType);
            this.groupBoxRound_SideLayer.Controls.Add(this.radioButton_FgDefaultOffset);
            this.groupBoxRound_SideLayer.Controls.Add(this.textBox_FgDefaultOffset);
            this.groupBoxRound_SideLayer.Controls.Add(this.radioButton_AllOffset);
            this.groupBoxRound_SideLayer.Controls.Add(this.textBox_FgAllOffset);
            this.groupBoxRound_SideLayer.Controls.Add(this.checkBox_LinkDuctFitting);
            this.groupBoxRound_SideLayer.IsCornerRadius = true;
            this.groupBoxRound_SideLayer.Location = new System.Drawing.Point(12, 160);
            this.groupBoxRound_SideLayer.Name = "groupBoxRound_SideLayer";
            this.groupBoxRound_SideLayer.Size = new System.Drawing.Size(300, 140);
            this.groupBoxRound_SideLayer.TabIndex = 1;
            this.groupBoxRound_SideLayer.TabStop = false;
            this.groupBoxRound_SideLayer.Text = "对齐与偏移";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 26);
            this.label5.Name = "label5";
            this.label5.Text = "对齐方式：";
            // 
            // comboBox_DuctAlignType
            // 
            this.comboBox_DuctAlignType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DuctAlignType.Items.AddRange(new object[] {
            "默认",
            "自定义"});
            this.comboBox_DuctAlignType.Location = new System.Drawing.Point(110, 22);
            this.comboBox_DuctAlignType.Name = "comboBox_DuctAlignType";
            this.comboBox_DuctAlignType.Size = new System.Drawing.Size(175, 20);
            this.comboBox_DuctAlignType.TabIndex = 0;
            this.comboBox_DuctAlignType.SelectedIndexChanged += new System.EventHandler(this.comboBox_DuctAlignType_SelectedIndexChanged);
            // 
            // radioButton_FgDefaultOffset
            // 
            this.radioButton_FgDefaultOffset.AutoSize = true;
            this.radioButton_FgDefaultOffset.Checked = true;
            this.radioButton_FgDefaultOffset.Location = new System.Drawing.Point(12, 52);
            this.radioButton_FgDefaultOffset.Name = "radioButton_FgDefaultOffset";
            this.radioButton_FgDefaultOffset.TabIndex = 1;
            this.radioButton_FgDefaultOffset.TabStop = true;
            this.radioButton_FgDefaultOffset.Text = "默认偏移(mm)";
            // 
            // textBox_FgDefaultOffset
            // 
            this.textBox_FgDefaultOffset.Location = new System.Drawing.Point(110, 50);
            this.textBox_FgDefaultOffset.Name = "textBox_FgDefaultOffset";
            this.textBox_FgDefaultOffset.Size = new System.Drawing.Size(175, 21);
            this.textBox_FgDefaultOffset.TabIndex = 2;
            this.textBox_FgDefaultOffset.Text = "0";
            // 
            // radioButton_AllOffset
            // 
            this.radioButton_AllOffset.AutoSize = true;
            this.radioButton_AllOffset.Location = new System.Drawing.Point(12, 80);
            this.radioButton_AllOffset.Name = "radioButton_AllOffset";
            this.radioButton_AllOffset.TabIndex = 3;
            this.radioButton_AllOffset.Text = "整体偏移(mm)";
            // 
            // textBox_FgAllOffset
            // 
            this.textBox_FgAllOffset.Location = new System.Drawing.Point(110, 78);
            this.textBox_FgAllOffset.Name = "textBox_FgAllOffset";
            this.textBox_FgAllOffset.Size = new System.Drawing.Size(175, 21);
            this.textBox_FgAllOffset.TabIndex = 4;
            this.textBox_FgAllOffset.Text = "0";
            // 
            // checkBox_LinkDuctFitting
            // 
            this.checkBox_LinkDuctFitting.AutoSize = true;
            this.checkBox_LinkDuctFitting.Location = new System.Drawing.Point(12, 110);
            this.checkBox_LinkDuctFitting.Name = "checkBox_LinkDuctFitting";
            this.checkBox_LinkDuctFitting.TabIndex = 5;
            this.checkBox_LinkDuctFitting.Text = "连接风管管件";
            // 
            // button_GenRevitModel
            // 
            this.button_GenRevitModel.Location = new System.Drawing.Point(140, 310);
            this.button_GenRevitModel.Name = "button_GenRevitModel";
            this.button_GenRevitModel.Size = new System.Drawing.Size(80, 25);
            this.button_GenRevitModel.TabIndex = 2;
            this.button_GenRevitModel.Text = "生成";
            this.button_GenRevitModel.Click += new System.EventHandler(this.button_GenRevitModel_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(232, 310);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(80, 25);
            this.btn_Close.TabIndex = 3;
            this.btn_Close.Text = "关闭";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // FormDuctCreate
            // 
            this.ClientSize = new System.Drawing.Size(324, 347);
            this.Controls.Add(this.groupBoxRound1);
            this.Controls.Add(this.groupBoxRound_SideLayer);
            this.Controls.Add(this.button_GenRevitModel);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDuctCreate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "风管生成";
            this.Load += new System.EventHandler(this.FormDuctCreate_Load);
            this.groupBoxRound1.ResumeLayout(false);
            this.groupBoxRound1.PerformLayout();
            this.groupBoxRound_SideLayer.ResumeLayout(false);
            this.groupBoxRound_SideLayer.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
