namespace NorviRen
{
    partial class FormDWG2Rvt
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DGVWallType = new System.Windows.Forms.DataGridView();
            this.DGVColumnType = new System.Windows.Forms.DataGridView();
            this.DGVDoorType = new System.Windows.Forms.DataGridView();
            this.DGVWindowType = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.DGVDoorWindowType = new System.Windows.Forms.DataGridView();
            this.tabTypes = new System.Windows.Forms.TabControl();
            this.tabPageWall = new System.Windows.Forms.TabPage();
            this.tabPageColumn = new System.Windows.Forms.TabPage();
            this.tabPageDoorWindow = new System.Windows.Forms.TabPage();
            this.tabPageDW = new System.Windows.Forms.TabPage();
            this.CBBottomLevel = new System.Windows.Forms.ComboBox();
            this.CBTopLevel = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkGrid = new System.Windows.Forms.CheckBox();
            this.chkRoom = new System.Windows.Forms.CheckBox();
            this.doorWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doorHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.windowWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.windowHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MLCBH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.labelTillRemind = new System.Windows.Forms.Label();
            this.tabPageBeam = new System.Windows.Forms.TabPage();
            this.DGVBeamType = new System.Windows.Forms.DataGridView();
            this.chkWall = new System.Windows.Forms.CheckBox();
            this.chkColumn = new System.Windows.Forms.CheckBox();
            this.chkWindowDoor = new System.Windows.Forms.CheckBox();
            this.chkBeam = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbBeamOffset = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkJiegou = new System.Windows.Forms.CheckBox();
            this.btnAssignWallType = new System.Windows.Forms.Button();
            this.cbWallTypes = new System.Windows.Forms.ComboBox();
            this.LabelWallMuliSelect = new System.Windows.Forms.Label();
            this.cbSuspicious = new System.Windows.Forms.CheckBox();
            this.cbColConDegee = new System.Windows.Forms.ComboBox();
            this.labelColumnConcrete = new System.Windows.Forms.Label();
            this.cbBeamKLConDegee = new System.Windows.Forms.ComboBox();
            this.labelBeamConcrete = new System.Windows.Forms.Label();
            this.cbBeamLLConDegee = new System.Windows.Forms.ComboBox();
            this.labelLLBeamConcrete = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.rbCoordinates = new System.Windows.Forms.RadioButton();
            this.rbPick = new System.Windows.Forms.RadioButton();
            this.tbX = new System.Windows.Forms.TextBox();
            this.labelX = new System.Windows.Forms.Label();
            this.labelY = new System.Windows.Forms.Label();
            this.tbY = new System.Windows.Forms.TextBox();
            this.gbPosition = new CalreRen.UI.GroupBoxRound();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnReplace = new System.Windows.Forms.Button();
            this.gbStr = new CalreRen.UI.GroupBoxRound();
            this.cbShowBeamInfo = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tb = new System.Windows.Forms.TextBox();
            this.btnBeamFamily = new System.Windows.Forms.Button();
            this.labelBeamFamily = new System.Windows.Forms.Label();
            this.labelColumnFamily = new System.Windows.Forms.Label();
            this.btnColumnFamily = new System.Windows.Forms.Button();
            this.cmbDoorBatchFamily = new System.Windows.Forms.ComboBox();
            this.label1WinFamily = new System.Windows.Forms.Label();
            this.btnAssignDoorType = new System.Windows.Forms.Button();
            this.cmbWindowBatchFamily = new System.Windows.Forms.ComboBox();
            this.labelDoorFamily = new System.Windows.Forms.Label();
            this.btnAssignWindowType = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.cbSuspiciousRed = new System.Windows.Forms.CheckBox();
            this.btnDisplayCAD = new System.Windows.Forms.Button();
            this.cbWallConDegee = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CoreWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wallMaterial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WallType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Output = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DWGPosWall = new System.Windows.Forms.DataGridViewButtonColumn();
            this.sectionShape = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDepth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.material = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.DWGPos = new System.Windows.Forms.DataGridViewButtonColumn();
            this.OutputCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.width = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.height = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DBH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doorType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ShowInDoorDWG = new System.Windows.Forms.DataGridViewButtonColumn();
            this.OutputDoor = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WBH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Sill = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShowWinInDWG = new System.Windows.Forms.DataGridViewButtonColumn();
            this.OutputWindow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Height2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ShowInDWG = new System.Windows.Forms.DataGridViewButtonColumn();
            this.OutputBeam = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SuspendLayout();
            // 
            // DGVWallType
            // 
            this.DGVWallType.Name = "DGVWallType";
            this.DGVWallType.AllowUserToAddRows = false;
            this.DGVWallType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.CoreWidth, this.wallMaterial, this.WallType, this.Output, this.DWGPosWall });
            this.DGVWallType.Location = new System.Drawing.Point(6, 6);
            this.DGVWallType.Size = new System.Drawing.Size(560, 170);
            // 
            // DGVColumnType
            // 
            this.DGVColumnType.Name = "DGVColumnType";
            this.DGVColumnType.AllowUserToAddRows = false;
            this.DGVColumnType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.sectionShape, this.colWidth, this.colDepth, this.material, this.colName, this.colType, this.DWGPos, this.OutputCol });
            this.DGVColumnType.Location = new System.Drawing.Point(6, 6);
            this.DGVColumnType.Size = new System.Drawing.Size(560, 170);
            // 
            // DGVDoorType
            // 
            this.DGVDoorType.Name = "DGVDoorType";
            this.DGVDoorType.AllowUserToAddRows = false;
            this.DGVDoorType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.width, this.height, this.DBH, this.doorType, this.ShowInDoorDWG, this.OutputDoor });
            this.DGVDoorType.Location = new System.Drawing.Point(6, 6);
            this.DGVDoorType.Size = new System.Drawing.Size(560, 170);
            // 
            // DGVWindowType
            // 
            this.DGVWindowType.Name = "DGVWindowType";
            this.DGVWindowType.AllowUserToAddRows = false;
            this.DGVWindowType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.dataGridViewComboBoxColumn1, this.dataGridViewTextBoxColumn1, this.WBH, this.dataGridViewTextBoxColumn2, this.Sill, this.ShowWinInDWG, this.OutputWindow });
            this.DGVWindowType.Location = new System.Drawing.Point(6, 180);
            this.DGVWindowType.Size = new System.Drawing.Size(560, 170);
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            this.btnOK.Location = new System.Drawing.Point(600, 12);
            this.btnOK.Text = "确定";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Controls.Add(this.btnOK);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Location = new System.Drawing.Point(600, 38);
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Controls.Add(this.btnCancel);
            // 
            // DGVDoorWindowType
            // 
            this.DGVDoorWindowType.Name = "DGVDoorWindowType";
            this.DGVDoorWindowType.AllowUserToAddRows = false;
            this.DGVDoorWindowType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.doorWidth, this.doorHeight, this.windowWidth, this.windowHeight, this.MLCBH, this.dataGridViewTextBoxColumn4 });
            this.DGVDoorWindowType.Location = new System.Drawing.Point(6, 6);
            this.DGVDoorWindowType.Size = new System.Drawing.Size(560, 170);
            // 
            // tabTypes
            // 
            this.tabTypes.Name = "tabTypes";
            this.tabTypes.Location = new System.Drawing.Point(12, 12);
            this.tabTypes.Size = new System.Drawing.Size(580, 400);
            this.Controls.Add(this.tabTypes);
            // 
            // tabPageWall
            // 
            this.tabPageWall.Name = "tabPageWall";
            this.tabPageWall.Text = "墙";
            this.tabTypes.Controls.Add(this.tabPageWall);
            // 
            // tabPageColumn
            // 
            this.tabPageColumn.Name = "tabPageColumn";
            this.tabPageColumn.Text = "柱";
            this.tabTypes.Controls.Add(this.tabPageColumn);
            // 
            // tabPageDoorWindow
            // 
            this.tabPageDoorWindow.Name = "tabPageDoorWindow";
            this.tabPageDoorWindow.Text = "门窗";
            this.tabTypes.Controls.Add(this.tabPageDoorWindow);
            // 
            // tabPageDW
            // 
            this.tabPageDW.Name = "tabPageDW";
            this.tabPageDW.Text = "门联窗";
            this.tabTypes.Controls.Add(this.tabPageDW);
            // 
            // CBBottomLevel
            // 
            this.CBBottomLevel.Name = "CBBottomLevel";
            this.CBBottomLevel.Location = new System.Drawing.Point(600, 90);
            this.CBBottomLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Controls.Add(this.CBBottomLevel);
            // 
            // CBTopLevel
            // 
            this.CBTopLevel.Name = "CBTopLevel";
            this.CBTopLevel.Location = new System.Drawing.Point(600, 116);
            this.CBTopLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Controls.Add(this.CBTopLevel);
            // 
            // label3
            // 
            this.label3.Name = "label3";
            this.label3.Location = new System.Drawing.Point(600, 142);
            this.label3.Text = "顶部标高";
            this.label3.AutoSize = true;
            this.Controls.Add(this.label3);
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.Location = new System.Drawing.Point(600, 168);
            this.label2.Text = "底部标高";
            this.label2.AutoSize = true;
            this.Controls.Add(this.label2);
            // 
            // chkGrid
            // 
            this.chkGrid.Name = "chkGrid";
            this.chkGrid.Location = new System.Drawing.Point(600, 194);
            this.chkGrid.Text = "轴网";
            this.chkGrid.AutoSize = true;
            this.Controls.Add(this.chkGrid);
            // 
            // chkRoom
            // 
            this.chkRoom.Name = "chkRoom";
            this.chkRoom.Location = new System.Drawing.Point(600, 220);
            this.chkRoom.Text = "房间";
            this.chkRoom.AutoSize = true;
            this.Controls.Add(this.chkRoom);
            // 
            // doorWidth
            // 
            this.doorWidth.HeaderText = "门宽";
            this.doorWidth.Name = "doorWidth";
            // 
            // doorHeight
            // 
            this.doorHeight.HeaderText = "门高";
            this.doorHeight.Name = "doorHeight";
            // 
            // windowWidth
            // 
            this.windowWidth.HeaderText = "窗宽";
            this.windowWidth.Name = "windowWidth";
            // 
            // windowHeight
            // 
            this.windowHeight.HeaderText = "窗高";
            this.windowHeight.Name = "windowHeight";
            // 
            // MLCBH
            // 
            this.MLCBH.HeaderText = "窗台高";
            this.MLCBH.Name = "MLCBH";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "门联窗类型";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // labelTillRemind
            // 
            this.labelTillRemind.Name = "labelTillRemind";
            this.labelTillRemind.Location = new System.Drawing.Point(600, 246);
            this.labelTillRemind.Text = "";
            this.labelTillRemind.AutoSize = true;
            this.Controls.Add(this.labelTillRemind);
            // 
            // tabPageBeam
            // 
            this.tabPageBeam.Name = "tabPageBeam";
            this.tabPageBeam.Text = "梁";
            this.tabTypes.Controls.Add(this.tabPageBeam);
            // 
            // DGVBeamType
            // 
            this.DGVBeamType.Name = "DGVBeamType";
            this.DGVBeamType.AllowUserToAddRows = false;
            this.DGVBeamType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.dataGridViewTextBoxColumn3, this.dataGridViewTextBoxColumn5, this.dataGridViewTextBoxColumn6, this.Height2, this.dataGridViewTextBoxColumn7, this.Column1, this.dataGridViewComboBoxColumn2, this.ShowInDWG, this.OutputBeam });
            this.DGVBeamType.Location = new System.Drawing.Point(6, 6);
            this.DGVBeamType.Size = new System.Drawing.Size(560, 170);
            // 
            // chkWall
            // 
            this.chkWall.Name = "chkWall";
            this.chkWall.Location = new System.Drawing.Point(600, 272);
            this.chkWall.Text = "墙";
            this.chkWall.AutoSize = true;
            this.Controls.Add(this.chkWall);
            // 
            // chkColumn
            // 
            this.chkColumn.Name = "chkColumn";
            this.chkColumn.Location = new System.Drawing.Point(600, 298);
            this.chkColumn.Text = "柱";
            this.chkColumn.AutoSize = true;
            this.Controls.Add(this.chkColumn);
            // 
            // chkWindowDoor
            // 
            this.chkWindowDoor.Name = "chkWindowDoor";
            this.chkWindowDoor.Location = new System.Drawing.Point(600, 324);
            this.chkWindowDoor.Text = "门窗";
            this.chkWindowDoor.AutoSize = true;
            this.Controls.Add(this.chkWindowDoor);
            // 
            // chkBeam
            // 
            this.chkBeam.Name = "chkBeam";
            this.chkBeam.Location = new System.Drawing.Point(600, 350);
            this.chkBeam.Text = "梁";
            this.chkBeam.AutoSize = true;
            this.Controls.Add(this.chkBeam);
            // 
            // label4
            // 
            this.label4.Name = "label4";
            this.label4.Location = new System.Drawing.Point(6, 330);
            this.label4.Text = "梁偏移";
            this.label4.AutoSize = true;
            this.tabPageBeam.Controls.Add(this.label4);
            // 
            // tbBeamOffset
            // 
            this.tbBeamOffset.Name = "tbBeamOffset";
            this.tbBeamOffset.Location = new System.Drawing.Point(116, 330);
            this.tabPageBeam.Controls.Add(this.tbBeamOffset);
            // 
            // label5
            // 
            this.label5.Name = "label5";
            this.label5.Location = new System.Drawing.Point(226, 330);
            this.label5.Text = "mm";
            this.label5.AutoSize = true;
            this.tabPageBeam.Controls.Add(this.label5);
            // 
            // chkJiegou
            // 
            this.chkJiegou.Name = "chkJiegou";
            this.chkJiegou.Location = new System.Drawing.Point(8, 20);
            this.chkJiegou.Text = "创建结构柱";
            this.chkJiegou.AutoSize = true;
            this.gbStr.Controls.Add(this.chkJiegou);
            // 
            // btnAssignWallType
            // 
            this.btnAssignWallType.Name = "btnAssignWallType";
            this.btnAssignWallType.Location = new System.Drawing.Point(6, 330);
            this.btnAssignWallType.Text = "指定";
            this.tabPageWall.Controls.Add(this.btnAssignWallType);
            // 
            // cbWallTypes
            // 
            this.cbWallTypes.Name = "cbWallTypes";
            this.cbWallTypes.Location = new System.Drawing.Point(116, 330);
            this.cbWallTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tabPageWall.Controls.Add(this.cbWallTypes);
            // 
            // LabelWallMuliSelect
            // 
            this.LabelWallMuliSelect.Name = "LabelWallMuliSelect";
            this.LabelWallMuliSelect.Location = new System.Drawing.Point(226, 330);
            this.LabelWallMuliSelect.Text = "多选墙类型";
            this.LabelWallMuliSelect.AutoSize = true;
            this.tabPageWall.Controls.Add(this.LabelWallMuliSelect);
            // 
            // cbSuspicious
            // 
            this.cbSuspicious.Name = "cbSuspicious";
            this.cbSuspicious.Location = new System.Drawing.Point(8, 46);
            this.cbSuspicious.Text = "可疑梁";
            this.cbSuspicious.AutoSize = true;
            this.gbStr.Controls.Add(this.cbSuspicious);
            // 
            // cbColConDegee
            // 
            this.cbColConDegee.Name = "cbColConDegee";
            this.cbColConDegee.Location = new System.Drawing.Point(6, 330);
            this.cbColConDegee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tabPageColumn.Controls.Add(this.cbColConDegee);
            // 
            // labelColumnConcrete
            // 
            this.labelColumnConcrete.Name = "labelColumnConcrete";
            this.labelColumnConcrete.Location = new System.Drawing.Point(116, 330);
            this.labelColumnConcrete.Text = "柱混凝土";
            this.labelColumnConcrete.AutoSize = true;
            this.tabPageColumn.Controls.Add(this.labelColumnConcrete);
            // 
            // cbBeamKLConDegee
            // 
            this.cbBeamKLConDegee.Name = "cbBeamKLConDegee";
            this.cbBeamKLConDegee.Location = new System.Drawing.Point(336, 330);
            this.cbBeamKLConDegee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tabPageBeam.Controls.Add(this.cbBeamKLConDegee);
            // 
            // labelBeamConcrete
            // 
            this.labelBeamConcrete.Name = "labelBeamConcrete";
            this.labelBeamConcrete.Location = new System.Drawing.Point(446, 330);
            this.labelBeamConcrete.Text = "框架梁混凝土";
            this.labelBeamConcrete.AutoSize = true;
            this.tabPageBeam.Controls.Add(this.labelBeamConcrete);
            // 
            // cbBeamLLConDegee
            // 
            this.cbBeamLLConDegee.Name = "cbBeamLLConDegee";
            this.cbBeamLLConDegee.Location = new System.Drawing.Point(6, 355);
            this.cbBeamLLConDegee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tabPageBeam.Controls.Add(this.cbBeamLLConDegee);
            // 
            // labelLLBeamConcrete
            // 
            this.labelLLBeamConcrete.Name = "labelLLBeamConcrete";
            this.labelLLBeamConcrete.Location = new System.Drawing.Point(116, 355);
            this.labelLLBeamConcrete.Text = "连梁混凝土";
            this.labelLLBeamConcrete.AutoSize = true;
            this.tabPageBeam.Controls.Add(this.labelLLBeamConcrete);
            // 
            // label12
            // 
            this.label12.Name = "label12";
            this.label12.Location = new System.Drawing.Point(600, 376);
            this.label12.Text = "放置点";
            this.label12.AutoSize = true;
            this.Controls.Add(this.label12);
            // 
            // rbCoordinates
            // 
            this.rbCoordinates.Name = "rbCoordinates";
            this.rbCoordinates.Location = new System.Drawing.Point(8, 20);
            this.rbCoordinates.Text = "坐标";
            this.rbCoordinates.AutoSize = true;
            this.gbPosition.Controls.Add(this.rbCoordinates);
            // 
            // rbPick
            // 
            this.rbPick.Name = "rbPick";
            this.rbPick.Location = new System.Drawing.Point(8, 46);
            this.rbPick.Text = "拾取";
            this.rbPick.AutoSize = true;
            this.gbPosition.Controls.Add(this.rbPick);
            // 
            // tbX
            // 
            this.tbX.Name = "tbX";
            this.tbX.Location = new System.Drawing.Point(8, 72);
            this.gbPosition.Controls.Add(this.tbX);
            // 
            // labelX
            // 
            this.labelX.Name = "labelX";
            this.labelX.Location = new System.Drawing.Point(8, 98);
            this.labelX.Text = "X";
            this.labelX.AutoSize = true;
            this.gbPosition.Controls.Add(this.labelX);
            // 
            // labelY
            // 
            this.labelY.Name = "labelY";
            this.labelY.Location = new System.Drawing.Point(8, 124);
            this.labelY.Text = "Y";
            this.labelY.AutoSize = true;
            this.gbPosition.Controls.Add(this.labelY);
            // 
            // tbY
            // 
            this.tbY.Name = "tbY";
            this.tbY.Location = new System.Drawing.Point(8, 150);
            this.gbPosition.Controls.Add(this.tbY);
            // 
            // gbPosition
            // 
            this.gbPosition.Name = "gbPosition";
            this.gbPosition.Location = new System.Drawing.Point(600, 402);
            this.gbPosition.Size = new System.Drawing.Size(180, 180);
            this.gbPosition.Text = "位置";
            this.Controls.Add(this.gbPosition);
            // 
            // btnReplace
            // 
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Location = new System.Drawing.Point(600, 428);
            this.btnReplace.Text = "替换";
            this.Controls.Add(this.btnReplace);
            // 
            // gbStr
            // 
            this.gbStr.Name = "gbStr";
            this.gbStr.Location = new System.Drawing.Point(600, 454);
            this.gbStr.Size = new System.Drawing.Size(180, 180);
            this.gbStr.Text = "结构";
            this.Controls.Add(this.gbStr);
            // 
            // cbShowBeamInfo
            // 
            this.cbShowBeamInfo.Name = "cbShowBeamInfo";
            this.cbShowBeamInfo.Location = new System.Drawing.Point(8, 72);
            this.cbShowBeamInfo.Text = "显示梁信息";
            this.cbShowBeamInfo.AutoSize = true;
            this.gbStr.Controls.Add(this.cbShowBeamInfo);
            // 
            // label15
            // 
            this.label15.Name = "label15";
            this.label15.Location = new System.Drawing.Point(600, 480);
            this.label15.Text = "";
            this.label15.AutoSize = true;
            this.Controls.Add(this.label15);
            // 
            // textBox1
            // 
            this.textBox1.Name = "textBox1";
            this.textBox1.Location = new System.Drawing.Point(600, 506);
            this.Controls.Add(this.textBox1);
            // 
            // label16
            // 
            this.label16.Name = "label16";
            this.label16.Location = new System.Drawing.Point(600, 532);
            this.label16.Text = "";
            this.label16.AutoSize = true;
            this.Controls.Add(this.label16);
            // 
            // tb
            // 
            this.tb.Name = "tb";
            this.tb.Location = new System.Drawing.Point(600, 558);
            this.Controls.Add(this.tb);
            // 
            // btnBeamFamily
            // 
            this.btnBeamFamily.Name = "btnBeamFamily";
            this.btnBeamFamily.Location = new System.Drawing.Point(226, 355);
            this.btnBeamFamily.Text = "梁族";
            this.tabPageBeam.Controls.Add(this.btnBeamFamily);
            // 
            // labelBeamFamily
            // 
            this.labelBeamFamily.Name = "labelBeamFamily";
            this.labelBeamFamily.Location = new System.Drawing.Point(336, 355);
            this.labelBeamFamily.Text = "梁族";
            this.labelBeamFamily.AutoSize = true;
            this.tabPageBeam.Controls.Add(this.labelBeamFamily);
            // 
            // labelColumnFamily
            // 
            this.labelColumnFamily.Name = "labelColumnFamily";
            this.labelColumnFamily.Location = new System.Drawing.Point(226, 330);
            this.labelColumnFamily.Text = "柱族";
            this.labelColumnFamily.AutoSize = true;
            this.tabPageColumn.Controls.Add(this.labelColumnFamily);
            // 
            // btnColumnFamily
            // 
            this.btnColumnFamily.Name = "btnColumnFamily";
            this.btnColumnFamily.Location = new System.Drawing.Point(336, 330);
            this.btnColumnFamily.Text = "柱族";
            this.tabPageColumn.Controls.Add(this.btnColumnFamily);
            // 
            // cmbDoorBatchFamily
            // 
            this.cmbDoorBatchFamily.Name = "cmbDoorBatchFamily";
            this.cmbDoorBatchFamily.Location = new System.Drawing.Point(6, 330);
            this.cmbDoorBatchFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tabPageDoorWindow.Controls.Add(this.cmbDoorBatchFamily);
            // 
            // label1WinFamily
            // 
            this.label1WinFamily.Name = "label1WinFamily";
            this.label1WinFamily.Location = new System.Drawing.Point(116, 330);
            this.label1WinFamily.Text = "窗族";
            this.label1WinFamily.AutoSize = true;
            this.tabPageDoorWindow.Controls.Add(this.label1WinFamily);
            // 
            // btnAssignDoorType
            // 
            this.btnAssignDoorType.Name = "btnAssignDoorType";
            this.btnAssignDoorType.Location = new System.Drawing.Point(226, 330);
            this.btnAssignDoorType.Text = "指定";
            this.tabPageDoorWindow.Controls.Add(this.btnAssignDoorType);
            // 
            // cmbWindowBatchFamily
            // 
            this.cmbWindowBatchFamily.Name = "cmbWindowBatchFamily";
            this.cmbWindowBatchFamily.Location = new System.Drawing.Point(336, 330);
            this.cmbWindowBatchFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tabPageDoorWindow.Controls.Add(this.cmbWindowBatchFamily);
            // 
            // labelDoorFamily
            // 
            this.labelDoorFamily.Name = "labelDoorFamily";
            this.labelDoorFamily.Location = new System.Drawing.Point(446, 330);
            this.labelDoorFamily.Text = "门族";
            this.labelDoorFamily.AutoSize = true;
            this.tabPageDoorWindow.Controls.Add(this.labelDoorFamily);
            // 
            // btnAssignWindowType
            // 
            this.btnAssignWindowType.Name = "btnAssignWindowType";
            this.btnAssignWindowType.Location = new System.Drawing.Point(6, 355);
            this.btnAssignWindowType.Text = "指定";
            this.tabPageDoorWindow.Controls.Add(this.btnAssignWindowType);
            // 
            // label6
            // 
            this.label6.Name = "label6";
            this.label6.Location = new System.Drawing.Point(600, 584);
            this.label6.Text = "";
            this.label6.AutoSize = true;
            this.Controls.Add(this.label6);
            // 
            // label21
            // 
            this.label21.Name = "label21";
            this.label21.Location = new System.Drawing.Point(600, 610);
            this.label21.Text = "";
            this.label21.AutoSize = true;
            this.Controls.Add(this.label21);
            // 
            // cbSuspiciousRed
            // 
            this.cbSuspiciousRed.Name = "cbSuspiciousRed";
            this.cbSuspiciousRed.Location = new System.Drawing.Point(8, 98);
            this.cbSuspiciousRed.Text = "可疑梁标红(50)";
            this.cbSuspiciousRed.AutoSize = true;
            this.gbStr.Controls.Add(this.cbSuspiciousRed);
            // 
            // btnDisplayCAD
            // 
            this.btnDisplayCAD.Name = "btnDisplayCAD";
            this.btnDisplayCAD.Location = new System.Drawing.Point(600, 636);
            this.btnDisplayCAD.Text = "显示CAD";
            this.Controls.Add(this.btnDisplayCAD);
            // 
            // cbWallConDegee
            // 
            this.cbWallConDegee.Name = "cbWallConDegee";
            this.cbWallConDegee.Location = new System.Drawing.Point(336, 330);
            this.cbWallConDegee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tabPageWall.Controls.Add(this.cbWallConDegee);
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(446, 330);
            this.label1.Text = "墙材质";
            this.label1.AutoSize = true;
            this.tabPageWall.Controls.Add(this.label1);
            // 
            // CoreWidth
            // 
            this.CoreWidth.HeaderText = "墙厚";
            this.CoreWidth.Name = "CoreWidth";
            // 
            // wallMaterial
            // 
            this.wallMaterial.HeaderText = "材质";
            this.wallMaterial.Name = "wallMaterial";
            // 
            // WallType
            // 
            this.WallType.HeaderText = "墙类型";
            this.WallType.Name = "WallType";
            // 
            // Output
            // 
            this.Output.HeaderText = "输出";
            this.Output.Name = "Output";
            // 
            // DWGPosWall
            // 
            this.DWGPosWall.HeaderText = "定位";
            this.DWGPosWall.Name = "DWGPosWall";
            // 
            // sectionShape
            // 
            this.sectionShape.HeaderText = "截面";
            this.sectionShape.Name = "sectionShape";
            // 
            // colWidth
            // 
            this.colWidth.HeaderText = "宽";
            this.colWidth.Name = "colWidth";
            // 
            // colDepth
            // 
            this.colDepth.HeaderText = "深";
            this.colDepth.Name = "colDepth";
            // 
            // material
            // 
            this.material.HeaderText = "材质";
            this.material.Name = "material";
            // 
            // colName
            // 
            this.colName.HeaderText = "名称";
            this.colName.Name = "colName";
            // 
            // colType
            // 
            this.colType.HeaderText = "柱类型";
            this.colType.Name = "colType";
            // 
            // DWGPos
            // 
            this.DWGPos.HeaderText = "定位";
            this.DWGPos.Name = "DWGPos";
            // 
            // OutputCol
            // 
            this.OutputCol.HeaderText = "输出";
            this.OutputCol.Name = "OutputCol";
            // 
            // width
            // 
            this.width.HeaderText = "宽";
            this.width.Name = "width";
            // 
            // height
            // 
            this.height.HeaderText = "高";
            this.height.Name = "height";
            // 
            // DBH
            // 
            this.DBH.HeaderText = "底高";
            this.DBH.Name = "DBH";
            // 
            // doorType
            // 
            this.doorType.HeaderText = "门类型";
            this.doorType.Name = "doorType";
            // 
            // ShowInDoorDWG
            // 
            this.ShowInDoorDWG.HeaderText = "定位";
            this.ShowInDoorDWG.Name = "ShowInDoorDWG";
            // 
            // OutputDoor
            // 
            this.OutputDoor.HeaderText = "输出";
            this.OutputDoor.Name = "OutputDoor";
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.HeaderText = "宽";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "高";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // WBH
            // 
            this.WBH.HeaderText = "窗台高";
            this.WBH.Name = "WBH";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "窗类型";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // Sill
            // 
            this.Sill.HeaderText = "窗台";
            this.Sill.Name = "Sill";
            // 
            // ShowWinInDWG
            // 
            this.ShowWinInDWG.HeaderText = "定位";
            this.ShowWinInDWG.Name = "ShowWinInDWG";
            // 
            // OutputWindow
            // 
            this.OutputWindow.HeaderText = "输出";
            this.OutputWindow.Name = "OutputWindow";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "宽";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "高";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.HeaderText = "材质";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // Height2
            // 
            this.Height2.HeaderText = "偏移";
            this.Height2.Name = "Height2";
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.HeaderText = "名称";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            // 
            // Column1
            // 
            this.Column1.HeaderText = "编号";
            this.Column1.Name = "Column1";
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.HeaderText = "梁类型";
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            // 
            // ShowInDWG
            // 
            this.ShowInDWG.HeaderText = "定位";
            this.ShowInDWG.Name = "ShowInDWG";
            // 
            // OutputBeam
            // 
            this.OutputBeam.HeaderText = "输出";
            this.OutputBeam.Name = "OutputBeam";
            // 
            // FormDWG2Rvt
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(800, 720);
            this.Name = "FormDWG2Rvt";
            this.Text = "DWG转Revit";
            this.Load += new System.EventHandler(this.FormDWG2Rvt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
