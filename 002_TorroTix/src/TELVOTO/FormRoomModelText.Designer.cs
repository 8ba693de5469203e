namespace TELVOTO
{
    partial class FormRoomModelText
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TBExpression = new System.Windows.Forms.TextBox();
            this.LBFieldList = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "표현식";
            // 
            // TBExpression
            // 
            this.TBExpression.Location = new System.Drawing.Point(14, 30);
            this.TBExpression.Name = "TBExpression";
            this.TBExpression.Size = new System.Drawing.Size(256, 21);
            this.TBExpression.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 62);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "공간 매개변수";
            // 
            // LBFieldList
            // 
            this.LBFieldList.Location = new System.Drawing.Point(14, 80);
            this.LBFieldList.Name = "LBFieldList";
            this.LBFieldList.Size = new System.Drawing.Size(256, 160);
            this.LBFieldList.TabIndex = 3;
            this.LBFieldList.DoubleClick += new System.EventHandler(this.LBFieldList_DoubleClick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 246);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "두 번 클릭하여 선택";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(114, 270);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "확인";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(195, 270);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "취소";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormRoomModelText
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 305);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TBExpression);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LBFieldList);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRoomModelText";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "공간 문자";
            this.Load += new System.EventHandler(this.FormRoomModelText_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
