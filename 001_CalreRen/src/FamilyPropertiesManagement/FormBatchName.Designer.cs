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
    }
}
