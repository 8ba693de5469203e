namespace FamilyPropertiesManagement
{
    partial class FormBatchName
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
		    if (disposing && (components != null))
		    {
		        components.Dispose();
		    }
		    base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tx_prefix = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tx_suffix = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tx_str = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tx_place = new System.Windows.Forms.TextBox();
            this.reo_arch = new unvell.ReoGrid.ReoGridControl();
            this.bt_look = new System.Windows.Forms.Button();
            this.bt_ok = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1: 前缀/后缀
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tx_prefix);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tx_suffix);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Size = new System.Drawing.Size(300, 80);
            this.groupBox1.Text = "添加前后缀";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 24);
            this.label1.Text = "前缀";
            this.tx_prefix.Location = new System.Drawing.Point(60, 20);
            this.tx_prefix.Size = new System.Drawing.Size(220, 21);
            this.tx_prefix.TextChanged += new System.EventHandler(this.tx_prefix_TextChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 52);
            this.label2.Text = "后缀";
            this.tx_suffix.Location = new System.Drawing.Point(60, 48);
            this.tx_suffix.Size = new System.Drawing.Size(220, 21);
            this.tx_suffix.TextChanged += new System.EventHandler(this.tx_suffix_TextChanged);
            // 
            // groupBox2: 插入字符
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.tx_str);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.tx_place);
            this.groupBox2.Location = new System.Drawing.Point(324, 12);
            this.groupBox2.Size = new System.Drawing.Size(300, 80);
            this.groupBox2.Text = "插入字符";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 24);
            this.label3.Text = "字符";
            this.tx_str.Location = new System.Drawing.Point(60, 20);
            this.tx_str.Size = new System.Drawing.Size(220, 21);
            this.tx_str.TextChanged += new System.EventHandler(this.tx_str_TextChanged);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 52);
            this.label4.Text = "位置";
            this.tx_place.Location = new System.Drawing.Point(60, 48);
            this.tx_place.Size = new System.Drawing.Size(220, 21);
            this.tx_place.TextChanged += new System.EventHandler(this.tx_place_TextChanged);
            // 
            // reo_arch
            // 
            this.reo_arch.Location = new System.Drawing.Point(12, 100);
            this.reo_arch.Size = new System.Drawing.Size(612, 300);
            // 
            // bt_look: 预览
            // 
            this.bt_look.Location = new System.Drawing.Point(468, 410);
            this.bt_look.Size = new System.Drawing.Size(75, 23);
            this.bt_look.Text = "预览";
            this.bt_look.Click += new System.EventHandler(this.bt_look_Click);
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(549, 410);
            this.bt_ok.Size = new System.Drawing.Size(75, 23);
            this.bt_ok.Text = "确定";
            this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
            // 
            // FormBatchName
            // 
            this.ClientSize = new System.Drawing.Size(636, 445);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.reo_arch);
            this.Controls.Add(this.bt_look);
            this.Controls.Add(this.bt_ok);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量修改名称";
            this.Load += new System.EventHandler(this.FormBatchName_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tx_suffix;
        private System.Windows.Forms.TextBox tx_prefix;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox tx_place;
        private System.Windows.Forms.TextBox tx_str;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private unvell.ReoGrid.ReoGridControl reo_arch;
        private System.Windows.Forms.Button bt_ok;
        private System.Windows.Forms.Button bt_look;
    }
}
