/*
 * A modal dialog collects a target folder, a report name and a checker name for the report export.
 * The caller sets uiDoc before ShowDialog so that Load can prefill the name from the document
 * title. OK copies the three text boxes into the public fields, and it closes with DialogResult.OK
 * only when the name is not empty. The caller should read path, docName and checker only after an
 * OK result. Cancel closes through CancelButton without copying anything.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace NetHeightAnalysis
{
    public class FormWordSettng : System.Windows.Forms.Form
    {
        public string path;
        public string checker;
        public string docName;
        public UIDocument uiDoc;
        /// <summary>
        /// One result-tip dialog is reused for every error this form shows.
        /// </summary>
        CalreRen.FormResultTip tip = new CalreRen.FormResultTip();
        public FormWordSettng()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The folder box is only overwritten when the browser returns OK. Any exception is shown
        /// through the tip with its message and the failing method.
        /// </summary>
        private void button_scan_Click(object sender, EventArgs e)
        {
            try
            {
                var folderBrowserDialog = new FolderBrowserDialog();
                var result = folderBrowserDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    this.textBox_Path.Text = folderBrowserDialog.SelectedPath.ToString();
                }
            }
            catch (Exception ex)
            {
                this.tip.Messages = string.Concat("写入标注出错 ", ex.Message, ex.TargetSite);
                this.tip.isShowCancel = false;
                this.tip.Owner = this;
                this.tip.StartPosition = FormStartPosition.CenterParent;
                this.tip.ShowDialog();
            }
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            // The fields are filled before the check, so a rejected click still leaves them
            // holding the current text. Only the name is required; path and checker may be empty.
            this.path = this.textBox_Path.Text;
            this.docName = this.textBox_WordName.Text;
            this.checker = this.textBox_Checker.Text;
            if (this.docName == string.Empty)
            {
                MessageBox.Show("报告名称为空，请填写");
                return;
            }
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void FormWordSettng_Load(object sender, EventArgs e)
        {
            if (this.uiDoc != null)
            {
                // Everything from the first dot on is dropped, so a title of "Tower.rvt" yields
                // "Tower". A title with no dot is kept whole.
                this.docName = this.uiDoc.Document.Title.Split('.')[0];
                this.textBox_WordName.Text = string.Concat(this.docName, "局部净高分析");
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWordSettng));
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_Path = new System.Windows.Forms.TextBox();
            this.button_scan = new System.Windows.Forms.Button();
            this.textBox_WordName = new System.Windows.Forms.TextBox();
            this.textBox_Checker = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_Ok
            // 
            resources.ApplyResources(this.button_Ok, "button_Ok");
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBox_Path
            // 
            resources.ApplyResources(this.textBox_Path, "textBox_Path");
            this.textBox_Path.Name = "textBox_Path";
            // 
            // button_scan
            // 
            resources.ApplyResources(this.button_scan, "button_scan");
            this.button_scan.Name = "button_scan";
            this.button_scan.UseVisualStyleBackColor = true;
            this.button_scan.Click += new System.EventHandler(this.button_scan_Click);
            // 
            // textBox_WordName
            // 
            resources.ApplyResources(this.textBox_WordName, "textBox_WordName");
            this.textBox_WordName.Name = "textBox_WordName";
            // 
            // textBox_Checker
            // 
            resources.ApplyResources(this.textBox_Checker, "textBox_Checker");
            this.textBox_Checker.Name = "textBox_Checker";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // FormWordSettng
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_Checker);
            this.Controls.Add(this.textBox_WordName);
            this.Controls.Add(this.button_scan);
            this.Controls.Add(this.textBox_Path);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_Ok);
            this.Name = "FormWordSettng";
            this.Load += new System.EventHandler(this.FormWordSettng_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_Path;
        private System.Windows.Forms.Button button_scan;
        private System.Windows.Forms.TextBox textBox_WordName;
        private System.Windows.Forms.TextBox textBox_Checker;
        private System.Windows.Forms.Label label3;
    }
}
