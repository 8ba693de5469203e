namespace BRABETRA
{
    partial class CreateFoundationBedForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_CT = new System.Windows.Forms.Label();
            this.comboBox_Level = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox4 = new CalreRen.UI.GroupBoxRound();
            this.radioButton_Link = new System.Windows.Forms.RadioButton();
            this.radioButton_Master = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_Len = new System.Windows.Forms.TextBox();
            this.radioButton_Strip = new System.Windows.Forms.RadioButton();
            this.radioButton_Column = new System.Windows.Forms.RadioButton();
            this.radioButton_Raft = new System.Windows.Forms.RadioButton();
            this.comboBox_Wall = new System.Windows.Forms.ComboBox();
            this.comboBox_Floor = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_CanCel = new System.Windows.Forms.Button();
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.comboBox_WaterProofLevel = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox_WaterProof = new CalreRen.UI.GroupBoxRound();
            this.checkBox1_AddWaterProof = new System.Windows.Forms.CheckBox();
            this.comboBox_WaterProofFloor = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_WaterProofWall = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox_Foundation = new CalreRen.UI.GroupBoxRound();
            this.checkBox_AddFoundation = new System.Windows.Forms.CheckBox();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox_WaterProof.SuspendLayout();
            this.groupBox_Foundation.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_CT
            // 
            this.label_CT.AutoSize = true;
            this.label_CT.Location = new System.Drawing.Point(11, 33);
            this.label_CT.Name = "label_CT";
            this.label_CT.Size = new System.Drawing.Size(101, 17);
            this.label_CT.TabIndex = 1;
            this.label_CT.Text = "Chọn mức trên:";
            // 
            // comboBox_Level
            // 
            this.comboBox_Level.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Level.FormattingEnabled = true;
            this.comboBox_Level.Location = new System.Drawing.Point(117, 30);
            this.comboBox_Level.Name = "comboBox_Level";
            this.comboBox_Level.Size = new System.Drawing.Size(207, 24);
            this.comboBox_Level.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 17);
            this.label4.TabIndex = 2;
            this.label4.Text = "Loại tường:";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.BorderThickness = 1F;
            this.groupBox4.Controls.Add(this.radioButton_Link);
            this.groupBox4.Controls.Add(this.radioButton_Master);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.textBox_Len);
            this.groupBox4.Controls.Add(this.radioButton_Strip);
            this.groupBox4.Controls.Add(this.radioButton_Column);
            this.groupBox4.Controls.Add(this.radioButton_Raft);
            this.groupBox4.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.ForeColor = System.Drawing.Color.Blue;
            this.groupBox4.Location = new System.Drawing.Point(12, 171);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.PaintGroupBox = false;
            this.groupBox4.RoundCorners = 10;
            this.groupBox4.ShadowColor = System.Drawing.Color.DarkGray;
            this.groupBox4.ShadowControl = false;
            this.groupBox4.ShadowThickness = 3;
            this.groupBox4.Size = new System.Drawing.Size(335, 139);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "THIẾT LẬP ĐÀ KIỀNG";
            this.groupBox4.TitleBreak = 5;
            this.groupBox4.TitleColor = System.Drawing.Color.Blue;
            this.groupBox4.TitlePont = new System.Drawing.Point(7, -3);
            // 
            // radioButton_Link
            // 
            this.radioButton_Link.AutoSize = true;
            this.radioButton_Link.Location = new System.Drawing.Point(200, 84);
            this.radioButton_Link.Name = "radioButton_Link";
            this.radioButton_Link.Size = new System.Drawing.Size(88, 17);
            this.radioButton_Link.TabIndex = 18;
            this.radioButton_Link.TabStop = true;
            this.radioButton_Link.Text = "Liên kết sàn";
            this.radioButton_Link.UseVisualStyleBackColor = true;
            // 
            // radioButton_Master
            // 
            this.radioButton_Master.AutoSize = true;
            this.radioButton_Master.Location = new System.Drawing.Point(97, 84);
            this.radioButton_Master.Name = "radioButton_Master";
            this.radioButton_Master.Size = new System.Drawing.Size(75, 17);
            this.radioButton_Master.TabIndex = 17;
            this.radioButton_Master.TabStop = true;
            this.radioButton_Master.Text = "Móng bè:";
            this.radioButton_Master.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 111);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 17);
            this.label1.TabIndex = 16;
            this.label1.Text = "Khoảng chiều dài";
            // 
            // textBox_Len
            // 
            this.textBox_Len.Location = new System.Drawing.Point(126, 108);
            this.textBox_Len.Name = "textBox_Len";
            this.textBox_Len.Size = new System.Drawing.Size(100, 22);
            this.textBox_Len.TabIndex = 15;
            // 
            // radioButton_Strip
            // 
            this.radioButton_Strip.AutoSize = true;
            this.radioButton_Strip.Location = new System.Drawing.Point(97, 26);
            this.radioButton_Strip.Name = "radioButton_Strip";
            this.radioButton_Strip.Size = new System.Drawing.Size(115, 17);
            this.radioButton_Strip.TabIndex = 3;
            this.radioButton_Strip.TabStop = true;
            this.radioButton_Strip.Text = "Móng băng chữ L";
            this.radioButton_Strip.UseVisualStyleBackColor = true;
            this.radioButton_Strip.CheckedChanged += new System.EventHandler(this.radioButton_Strip_CheckedChanged);
            // 
            // radioButton_Column
            // 
            this.radioButton_Column.AutoSize = true;
            this.radioButton_Column.Location = new System.Drawing.Point(12, 48);
            this.radioButton_Column.Name = "radioButton_Column";
            this.radioButton_Column.Size = new System.Drawing.Size(196, 17);
            this.radioButton_Column.TabIndex = 2;
            this.radioButton_Column.TabStop = true;
            this.radioButton_Column.Text = "Tạo đà kiềng đơn, phía trong tường";
            this.radioButton_Column.UseVisualStyleBackColor = true;
            this.radioButton_Column.CheckedChanged += new System.EventHandler(this.radioButton_Column_CheckedChanged);
            // 
            // radioButton_Raft
            // 
            this.radioButton_Raft.AutoSize = true;
            this.radioButton_Raft.Checked = true;
            this.radioButton_Raft.Location = new System.Drawing.Point(12, 26);
            this.radioButton_Raft.Name = "radioButton_Raft";
            this.radioButton_Raft.Size = new System.Drawing.Size(79, 17);
            this.radioButton_Raft.TabIndex = 0;
            this.radioButton_Raft.TabStop = true;
            this.radioButton_Raft.Text = "Móng đơn";
            this.radioButton_Raft.UseVisualStyleBackColor = true;
            this.radioButton_Raft.CheckedChanged += new System.EventHandler(this.radioButton_Raft_CheckedChanged);
            // 
            // comboBox_Wall
            // 
            this.comboBox_Wall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Wall.FormattingEnabled = true;
            this.comboBox_Wall.Location = new System.Drawing.Point(127, 68);
            this.comboBox_Wall.Name = "comboBox_Wall";
            this.comboBox_Wall.Size = new System.Drawing.Size(197, 24);
            this.comboBox_Wall.TabIndex = 1;
            // 
            // comboBox_Floor
            // 
            this.comboBox_Floor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Floor.FormattingEnabled = true;
            this.comboBox_Floor.Location = new System.Drawing.Point(113, 73);
            this.comboBox_Floor.Name = "comboBox_Floor";
            this.comboBox_Floor.Size = new System.Drawing.Size(211, 24);
            this.comboBox_Floor.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 34);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(99, 17);
            this.label5.TabIndex = 2;
            this.label5.Text = "Chọn mức trên:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 76);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 17);
            this.label6.TabIndex = 2;
            this.label6.Text = "Loại sàn mái:";
            // 
            // button_OK
            // 
            this.button_OK.AccessibleDescription = "Tạo dầm theo đường";
            this.button_OK.Location = new System.Drawing.Point(151, 324);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(91, 31);
            this.button_OK.TabIndex = 7;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // button_CanCel
            // 
            this.button_CanCel.AccessibleDescription = "Tạo dầm theo đường";
            this.button_CanCel.Location = new System.Drawing.Point(248, 324);
            this.button_CanCel.Name = "button_CanCel";
            this.button_CanCel.Size = new System.Drawing.Size(99, 31);
            this.button_CanCel.TabIndex = 8;
            this.button_CanCel.Text = "Thoát";
            this.button_CanCel.UseVisualStyleBackColor = true;
            this.button_CanCel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.BorderThickness = 1F;
            this.groupBox1.Controls.Add(this.comboBox_Level);
            this.groupBox1.Controls.Add(this.label_CT);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBox_Wall);
            this.groupBox1.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.Blue;
            this.groupBox1.Location = new System.Drawing.Point(358, 171);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintGroupBox = false;
            this.groupBox1.RoundCorners = 10;
            this.groupBox1.ShadowColor = System.Drawing.Color.DarkGray;
            this.groupBox1.ShadowControl = false;
            this.groupBox1.ShadowThickness = 3;
            this.groupBox1.Size = new System.Drawing.Size(338, 108);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "THIẾT LẬP TƯỜNG MÓNG";
            this.groupBox1.TitleBreak = 5;
            this.groupBox1.TitleColor = System.Drawing.Color.Blue;
            this.groupBox1.TitlePont = new System.Drawing.Point(7, -3);
            // 
            // comboBox_WaterProofLevel
            // 
            this.comboBox_WaterProofLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_WaterProofLevel.FormattingEnabled = true;
            this.comboBox_WaterProofLevel.Location = new System.Drawing.Point(114, 31);
            this.comboBox_WaterProofLevel.Name = "comboBox_WaterProofLevel";
            this.comboBox_WaterProofLevel.Size = new System.Drawing.Size(210, 24);
            this.comboBox_WaterProofLevel.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 35);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(99, 17);
            this.label7.TabIndex = 2;
            this.label7.Text = "Chọn mức trên:";
            // 
            // groupBox_WaterProof
            // 
            this.groupBox_WaterProof.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_WaterProof.BorderThickness = 1F;
            this.groupBox_WaterProof.Controls.Add(this.comboBox_WaterProofLevel);
            this.groupBox_WaterProof.Controls.Add(this.label7);
            this.groupBox_WaterProof.Controls.Add(this.checkBox1_AddWaterProof);
            this.groupBox_WaterProof.Controls.Add(this.comboBox_WaterProofFloor);
            this.groupBox_WaterProof.Controls.Add(this.label2);
            this.groupBox_WaterProof.Controls.Add(this.label6);
            this.groupBox_WaterProof.Controls.Add(this.comboBox_WaterProofWall);
            this.groupBox_WaterProof.Controls.Add(this.label3);
            this.groupBox_WaterProof.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_WaterProof.ForeColor = System.Drawing.Color.Blue;
            this.groupBox_WaterProof.Location = new System.Drawing.Point(358, 12);
            this.groupBox_WaterProof.Name = "groupBox_WaterProof";
            this.groupBox_WaterProof.PaintGroupBox = false;
            this.groupBox_WaterProof.RoundCorners = 10;
            this.groupBox_WaterProof.ShadowColor = System.Drawing.Color.DarkGray;
            this.groupBox_WaterProof.ShadowControl = false;
            this.groupBox_WaterProof.ShadowThickness = 3;
            this.groupBox_WaterProof.Size = new System.Drawing.Size(338, 153);
            this.groupBox_WaterProof.TabIndex = 6;
            this.groupBox_WaterProof.TabStop = false;
            this.groupBox_WaterProof.Text = "THIẾT LẬP CHỐNG THẤM";
            this.groupBox_WaterProof.TitleBreak = 5;
            this.groupBox_WaterProof.TitleColor = System.Drawing.Color.Blue;
            this.groupBox_WaterProof.TitlePont = new System.Drawing.Point(7, -3);
            // 
            // checkBox1_AddWaterProof
            // 
            this.checkBox1_AddWaterProof.AutoSize = true;
            this.checkBox1_AddWaterProof.ForeColor = System.Drawing.SystemColors.Desktop;
            this.checkBox1_AddWaterProof.Location = new System.Drawing.Point(32, -5);
            this.checkBox1_AddWaterProof.Name = "checkBox1_AddWaterProof";
            this.checkBox1_AddWaterProof.Size = new System.Drawing.Size(18, 17);
            this.checkBox1_AddWaterProof.TabIndex = 3;
            this.checkBox1_AddWaterProof.UseVisualStyleBackColor = true;
            this.checkBox1_AddWaterProof.CheckedChanged += new System.EventHandler(this.checkBox1_AddWaterProof_CheckedChanged);
            // 
            // comboBox_WaterProofFloor
            // 
            this.comboBox_WaterProofFloor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_WaterProofFloor.FormattingEnabled = true;
            this.comboBox_WaterProofFloor.Location = new System.Drawing.Point(114, 111);
            this.comboBox_WaterProofFloor.Name = "comboBox_WaterProofFloor";
            this.comboBox_WaterProofFloor.Size = new System.Drawing.Size(210, 24);
            this.comboBox_WaterProofFloor.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "Loại tường:";
            // 
            // comboBox_WaterProofWall
            // 
            this.comboBox_WaterProofWall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_WaterProofWall.FormattingEnabled = true;
            this.comboBox_WaterProofWall.Location = new System.Drawing.Point(114, 72);
            this.comboBox_WaterProofWall.Name = "comboBox_WaterProofWall";
            this.comboBox_WaterProofWall.Size = new System.Drawing.Size(210, 24);
            this.comboBox_WaterProofWall.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 17);
            this.label3.TabIndex = 2;
            this.label3.Text = "Loại sàn mái:";
            // 
            // groupBox_Foundation
            // 
            this.groupBox_Foundation.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_Foundation.BorderThickness = 1F;
            this.groupBox_Foundation.Controls.Add(this.label5);
            this.groupBox_Foundation.Controls.Add(this.comboBox_Floor);
            this.groupBox_Foundation.Controls.Add(this.checkBox_AddFoundation);
            this.groupBox_Foundation.FontTitle = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_Foundation.ForeColor = System.Drawing.Color.Blue;
            this.groupBox_Foundation.Location = new System.Drawing.Point(14, 12);
            this.groupBox_Foundation.Name = "groupBox_Foundation";
            this.groupBox_Foundation.PaintGroupBox = false;
            this.groupBox_Foundation.RoundCorners = 10;
            this.groupBox_Foundation.ShadowColor = System.Drawing.Color.DarkGray;
            this.groupBox_Foundation.ShadowControl = false;
            this.groupBox_Foundation.ShadowThickness = 3;
            this.groupBox_Foundation.Size = new System.Drawing.Size(335, 153);
            this.groupBox_Foundation.TabIndex = 6;
            this.groupBox_Foundation.TabStop = false;
            this.groupBox_Foundation.Text = "THIẾT LẬP SÀN MÓNG";
            this.groupBox_Foundation.TitleBreak = 5;
            this.groupBox_Foundation.TitleColor = System.Drawing.Color.Blue;
            this.groupBox_Foundation.TitlePont = new System.Drawing.Point(7, -3);
            // 
            // checkBox_AddFoundation
            // 
            this.checkBox_AddFoundation.AutoSize = true;
            this.checkBox_AddFoundation.ForeColor = System.Drawing.SystemColors.Desktop;
            this.checkBox_AddFoundation.Location = new System.Drawing.Point(32, -4);
            this.checkBox_AddFoundation.Name = "checkBox_AddFoundation";
            this.checkBox_AddFoundation.Size = new System.Drawing.Size(18, 17);
            this.checkBox_AddFoundation.TabIndex = 3;
            this.checkBox_AddFoundation.UseVisualStyleBackColor = true;
            this.checkBox_AddFoundation.CheckedChanged += new System.EventHandler(this.checkBox_AddFoundation_CheckedChanged);
            // 
            // CreateFoundationBedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(711, 367);
            this.Controls.Add(this.groupBox_Foundation);
            this.Controls.Add(this.groupBox_WaterProof);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button_CanCel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.groupBox4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateFoundationBedForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tạo móng";
            this.Load += new System.EventHandler(this.CreatePlasterForm_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_WaterProof.ResumeLayout(false);
            this.groupBox_WaterProof.PerformLayout();
            this.groupBox_Foundation.ResumeLayout(false);
            this.groupBox_Foundation.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label label_CT;
        private System.Windows.Forms.ComboBox comboBox_Level;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox_Wall;
        private System.Windows.Forms.ComboBox comboBox_Floor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_CanCel;
        private CalreRen.UI.GroupBoxRound groupBox4;
        private System.Windows.Forms.RadioButton radioButton_Link;
        private System.Windows.Forms.RadioButton radioButton_Master;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_Len;
        private System.Windows.Forms.RadioButton radioButton_Strip;
        private System.Windows.Forms.RadioButton radioButton_Column;
        private System.Windows.Forms.RadioButton radioButton_Raft;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private CalreRen.UI.GroupBoxRound groupBox_WaterProof;
        private System.Windows.Forms.ComboBox comboBox_WaterProofFloor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_WaterProofWall;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBox_AddFoundation;
        private System.Windows.Forms.CheckBox checkBox1_AddWaterProof;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox_WaterProofLevel;
        private CalreRen.UI.GroupBoxRound groupBox_Foundation;
    }
}
