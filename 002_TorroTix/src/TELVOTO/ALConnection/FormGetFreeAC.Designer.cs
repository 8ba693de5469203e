namespace TELVOTO.ALConnection
{
    partial class FormGetFreeAC
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.groupBox2 = new CalreRen.UI.GroupBoxRound();
            this.label1 = new System.Windows.Forms.Label();
            this.TBName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TBCompany = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TBCellphone = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TBEmail = new System.Windows.Forms.TextBox();
            this.cbContactMe = new System.Windows.Forms.CheckBox();
            this.btnAuth = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.TBAuth = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.TBRequestCode1 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.TBRequestCode2 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbRequest = new System.Windows.Forms.TextBox();
            this.btnCopy = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.labelMsg = new System.Windows.Forms.Label();
            this.tbnApply = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 25);
            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.Text = "성명";
            this.groupBox1.Controls.Add(this.label1);
            // 
            // TBName
            // 
            this.TBName.Location = new System.Drawing.Point(90, 22);
            this.TBName.Name = "TBName";
            this.TBName.Size = new System.Drawing.Size(150, 21);
            this.groupBox1.Controls.Add(this.TBName);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 52);
            this.label3.Name = "label3";
            this.label3.AutoSize = true;
            this.label3.Text = "회사명";
            this.groupBox1.Controls.Add(this.label3);
            // 
            // TBCompany
            // 
            this.TBCompany.Location = new System.Drawing.Point(90, 49);
            this.TBCompany.Name = "TBCompany";
            this.TBCompany.Size = new System.Drawing.Size(150, 21);
            this.groupBox1.Controls.Add(this.TBCompany);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 79);
            this.label4.Name = "label4";
            this.label4.AutoSize = true;
            this.label4.Text = "전화번호";
            this.groupBox1.Controls.Add(this.label4);
            // 
            // TBCellphone
            // 
            this.TBCellphone.Location = new System.Drawing.Point(90, 76);
            this.TBCellphone.Name = "TBCellphone";
            this.TBCellphone.Size = new System.Drawing.Size(150, 21);
            this.groupBox1.Controls.Add(this.TBCellphone);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 106);
            this.label5.Name = "label5";
            this.label5.AutoSize = true;
            this.label5.Text = "이메일";
            this.groupBox1.Controls.Add(this.label5);
            // 
            // TBEmail
            // 
            this.TBEmail.Location = new System.Drawing.Point(90, 103);
            this.TBEmail.Name = "TBEmail";
            this.TBEmail.Size = new System.Drawing.Size(150, 21);
            this.groupBox1.Controls.Add(this.TBEmail);
            // 
            // cbContactMe
            // 
            this.cbContactMe.Location = new System.Drawing.Point(10, 132);
            this.cbContactMe.Name = "cbContactMe";
            this.cbContactMe.AutoSize = true;
            this.cbContactMe.Text = "기능개선 문의 메일 보내기";
            this.groupBox1.Controls.Add(this.cbContactMe);
            // 
            // btnAuth
            // 
            this.btnAuth.Location = new System.Drawing.Point(250, 74);
            this.btnAuth.Name = "btnAuth";
            this.btnAuth.Size = new System.Drawing.Size(100, 25);
            this.btnAuth.Text = "인증번호 받기";
            this.btnAuth.Click += new System.EventHandler(this.btnAuth_Click);
            this.groupBox1.Controls.Add(this.btnAuth);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 25);
            this.label6.Name = "label6";
            this.label6.AutoSize = true;
            this.label6.Text = "인증번호";
            this.groupBox2.Controls.Add(this.label6);
            // 
            // TBAuth
            // 
            this.TBAuth.Location = new System.Drawing.Point(90, 22);
            this.TBAuth.Name = "TBAuth";
            this.TBAuth.Size = new System.Drawing.Size(150, 21);
            this.TBAuth.TextChanged += new System.EventHandler(this.textBox3_TextChanged);
            this.groupBox2.Controls.Add(this.TBAuth);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 52);
            this.label7.Name = "label7";
            this.label7.AutoSize = true;
            this.label7.Text = "요청코드 1";
            this.groupBox2.Controls.Add(this.label7);
            // 
            // TBRequestCode1
            // 
            this.TBRequestCode1.Location = new System.Drawing.Point(90, 49);
            this.TBRequestCode1.Name = "TBRequestCode1";
            this.TBRequestCode1.Size = new System.Drawing.Size(150, 21);
            this.groupBox2.Controls.Add(this.TBRequestCode1);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 79);
            this.label8.Name = "label8";
            this.label8.AutoSize = true;
            this.label8.Text = "요청코드 2";
            this.groupBox2.Controls.Add(this.label8);
            // 
            // TBRequestCode2
            // 
            this.TBRequestCode2.Location = new System.Drawing.Point(90, 76);
            this.TBRequestCode2.Name = "TBRequestCode2";
            this.TBRequestCode2.Size = new System.Drawing.Size(150, 21);
            this.groupBox2.Controls.Add(this.TBRequestCode2);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(10, 106);
            this.label10.Name = "label10";
            this.label10.AutoSize = true;
            this.label10.Text = "요청";
            this.groupBox2.Controls.Add(this.label10);
            // 
            // tbRequest
            // 
            this.tbRequest.Location = new System.Drawing.Point(90, 103);
            this.tbRequest.Name = "tbRequest";
            this.tbRequest.Size = new System.Drawing.Size(150, 21);
            this.groupBox2.Controls.Add(this.tbRequest);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(250, 101);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(100, 25);
            this.btnCopy.Text = "복사";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            this.groupBox2.Controls.Add(this.btnCopy);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(370, 30);
            this.label2.Text = "";
            this.Controls.Add(this.label2);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(12, 420);
            this.label11.Name = "label11";
            this.label11.AutoSize = true;
            this.label11.Text = "";
            this.Controls.Add(this.label11);
            // 
            // labelMsg
            // 
            this.labelMsg.Location = new System.Drawing.Point(12, 440);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.AutoSize = true;
            this.labelMsg.Text = "";
            this.Controls.Add(this.labelMsg);
            // 
            // tbnApply
            // 
            this.tbnApply.Location = new System.Drawing.Point(280, 435);
            this.tbnApply.Name = "tbnApply";
            this.tbnApply.Size = new System.Drawing.Size(100, 25);
            this.tbnApply.Text = "확인";
            this.tbnApply.Click += new System.EventHandler(this.tbnApply_Click);
            this.Controls.Add(this.tbnApply);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(12, 45);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(370, 175);
            this.groupBox1.Text = "신청인 정보";
            this.Controls.Add(this.groupBox1);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(12, 230);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(370, 175);
            this.groupBox2.Text = "인증";
            this.Controls.Add(this.groupBox2);
            // 
            // FormGetFreeAC
            // 
            this.ClientSize = new System.Drawing.Size(394, 475);
            this.Name = "FormGetFreeAC";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "KR MOArch";
            this.Load += new System.EventHandler(this.FormGetFreeAC_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
