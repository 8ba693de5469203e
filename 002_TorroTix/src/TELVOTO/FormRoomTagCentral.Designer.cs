namespace TELVOTO
{
    partial class FormRoomTagCentral
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.radioCurrent = new System.Windows.Forms.RadioButton();
            this.radioCurrent.Location = new System.Drawing.Point(12, 9);
            this.radioCurrent.Name = "radioCurrent";
            this.radioCurrent.Size = new System.Drawing.Size(120, 20);
            this.radioCurrent.Text = "현재 층";
            this.radioCurrent.Click += new System.EventHandler(this.radioCurrent_Click);
            this.Controls.Add(this.radioCurrent);
            this.radioSelect = new System.Windows.Forms.RadioButton();
            this.radioSelect.Location = new System.Drawing.Point(138, 9);
            this.radioSelect.Name = "radioSelect";
            this.radioSelect.Size = new System.Drawing.Size(120, 20);
            this.radioSelect.Text = "층 선택";
            this.radioSelect.Click += new System.EventHandler(this.radioSelect_Click);
            this.Controls.Add(this.radioSelect);
            this.label1 = new System.Windows.Forms.Label();
            this.label1.Location = new System.Drawing.Point(12, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 15);
            this.label1.Text = "층";
            this.Controls.Add(this.label1);
            this.CLBLevel = new System.Windows.Forms.CheckedListBox();
            this.CLBLevel.Location = new System.Drawing.Point(12, 52);
            this.CLBLevel.Name = "CLBLevel";
            this.CLBLevel.Size = new System.Drawing.Size(200, 184);
            this.CLBLevel.CheckOnClick = true;
            this.Controls.Add(this.CLBLevel);
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnSelectAll.Location = new System.Drawing.Point(218, 52);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.Text = "전체 선택";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            this.Controls.Add(this.btnSelectAll);
            this.btnSelectNone = new System.Windows.Forms.Button();
            this.btnSelectNone.Location = new System.Drawing.Point(218, 81);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(75, 23);
            this.btnSelectNone.Text = "선택 해제";
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            this.Controls.Add(this.btnSelectNone);
            this.btnInvert = new System.Windows.Forms.Button();
            this.btnInvert.Location = new System.Drawing.Point(218, 110);
            this.btnInvert.Name = "btnInvert";
            this.btnInvert.Size = new System.Drawing.Size(75, 23);
            this.btnInvert.Text = "반전";
            this.btnInvert.Click += new System.EventHandler(this.btnInvert_Click);
            this.Controls.Add(this.btnInvert);
            this.chkTagAllRoom = new System.Windows.Forms.CheckBox();
            this.chkTagAllRoom.Location = new System.Drawing.Point(12, 244);
            this.chkTagAllRoom.Name = "chkTagAllRoom";
            this.chkTagAllRoom.Size = new System.Drawing.Size(200, 20);
            this.chkTagAllRoom.Text = "모든 공간 태그";
            this.Controls.Add(this.chkTagAllRoom);
            this.btnCustomRoomString = new System.Windows.Forms.Button();
            this.btnCustomRoomString.Location = new System.Drawing.Point(12, 270);
            this.btnCustomRoomString.Name = "btnCustomRoomString";
            this.btnCustomRoomString.Size = new System.Drawing.Size(120, 23);
            this.btnCustomRoomString.Text = "공간 문자";
            this.btnCustomRoomString.Click += new System.EventHandler(this.button1_Click);
            this.Controls.Add(this.btnCustomRoomString);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnOK.Location = new System.Drawing.Point(137, 305);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "확인";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Controls.Add(this.btnOK);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCancel.Location = new System.Drawing.Point(218, 305);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "취소";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(305, 340);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRoomTagCentral";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "공간 태그";
            this.Load += new System.EventHandler(this.FormSelectLevels_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
