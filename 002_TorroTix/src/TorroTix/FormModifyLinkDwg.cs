/*
 * Modal dialog that collects a target floor, given as a plan view name, and a DWG file path for a
 * CAD link. PlanViewList and IsAdd are inputs, while PlanViewName and DwgFilePath carry values
 * both ways. On load the combo box is filled from the plan views, leaving out the names described
 * by the comments in the Load handler. The OK handler lets the dialog close only when both fields
 * are filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using MadMilkman.Ini;
using Autodesk.Revit.UI;
using CalreRen;
using BRIRODORRevitDAC;

namespace TorroTix
{
    public class FormModifyLinkDwg : CalreRen.BRIRODORBaseForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox comboBox_PlanView;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_GenLevel;
        private System.Windows.Forms.Button button_SelFile;
        private System.Windows.Forms.TextBox textBox_FileName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripPanel TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();

        public FormModifyLinkDwg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be assigned before the form loads, because the Load handler reads Count with no
        /// null check. An empty list only raises the warning and leaves the combo box empty.
        /// </summary>
        public List<Autodesk.Revit.DB.View> PlanViewList { private get; set; }
        /// <summary>
        /// The PlanViewName setter reads this value, so assign IsAdd before PlanViewName for the
        /// lock to match the mode.
        /// </summary>
        public bool IsAdd { private get; set; }

        public string PlanViewName {
            get => comboBox_PlanView.Text;
            set {
                comboBox_PlanView.Text = value;
                // With IsAdd true, the combo box and the file button are both disabled. The file
                // text box is read-only, so the floor and file shown can no longer be changed.
                comboBox_PlanView.Enabled = !IsAdd;
                button_SelFile.Enabled = !IsAdd;
            }
        }

        public string DwgFilePath {
            get => textBox_FileName.Text;
            set => textBox_FileName.Text = value;
        }

        /// <summary>
        /// button_GenLevel carries DialogResult.OK, so each failed check resets the result to None
        /// to keep the dialog open after the warning. When both checks pass, the OK result closes
        /// the dialog.
        /// </summary>
        private void button_GenLevel_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBox_FileName.Text))
            {
                MessageBox.Show("请选择要链接的Dwg文件！", GlobalConstant.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }

            if (string.IsNullOrEmpty(comboBox_PlanView.Text))
            {
                MessageBox.Show("请选择要链接的图层名！", GlobalConstant.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
        }

        private void ModifyLevel_Load(object sender, EventArgs e)
        {
            if (PlanViewList.Count == 0)
            {
                MessageBox.Show("没有可以创建链接图纸的视图，请先创建！", GlobalConstant.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }

            // Views titled "{A}" contribute their crop-box bottom Z with no decimals (for example
            // 3000.4 becomes "3000"). View names equal to one of these strings are left out of the
            // combo.
            var strlist = new List<string>();
            foreach (var item in PlanViewList)
                if (item.Title == "{A}")
                    strlist.Add(item.CropBox.Min.Z.ToString("F0"));
            // The floors are the plan views' names, which the command looks the chosen view up by.
            foreach (var item in PlanViewList)
            {
                var aa = item.Name;
                if (aa != "{A}" && !aa.Equals("Part") && !strlist.Contains(aa))
                    comboBox_PlanView.Items.Add(aa);
            }

            // When IsAdd is false, the first listed floor is chosen, which replaces any name
            // assigned before the form loaded.
            if (!IsAdd && comboBox_PlanView.Items.Count > 0) PlanViewName = comboBox_PlanView.Items[0].ToString();
        }


        private void button_SelFile_Click(object sender, EventArgs e)
        {
            // The file dialog opens on the current path. Only an OK result replaces DwgFilePath,
            // so cancelling keeps the previous file.
            var filedlg = new OpenFileDialog();
            filedlg.Filter = "dwg文件(*.dwg)|*.dwg";
            filedlg.Multiselect = false;
            filedlg.Title = "请选择要链接的dwg文件";
            filedlg.FileName = textBox_FileName.Text;
            if (DialogResult.OK == filedlg.ShowDialog())
            {
                DwgFilePath = filedlg.FileName;
            }
        }


        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBox_PlanView = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_GenLevel = new System.Windows.Forms.Button();
            this.button_SelFile = new System.Windows.Forms.Button();
            this.textBox_FileName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TopToolStripPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopToolStripPanel
            // 
            this.TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.TopToolStripPanel.Margin = new System.Windows.Forms.Padding(0);
            this.TopToolStripPanel.MinimumSize = new System.Drawing.Size(0, 0);
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            // 
            // comboBox_PlanView
            // 
            this.comboBox_PlanView.FormattingEnabled = true;
            this.comboBox_PlanView.ImeMode = System.Windows.Forms.ImeMode.On;
            this.comboBox_PlanView.Location = new System.Drawing.Point(93, 8);
            this.comboBox_PlanView.Name = "comboBox_PlanView";
            this.comboBox_PlanView.Size = new System.Drawing.Size(122, 20);
            this.comboBox_PlanView.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "目标楼层：";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(140, 49);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 9;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_GenLevel
            // 
            this.button_GenLevel.Location = new System.Drawing.Point(59, 49);
            this.button_GenLevel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_GenLevel.Name = "button_GenLevel";
            this.button_GenLevel.Size = new System.Drawing.Size(75, 23);
            this.button_GenLevel.TabIndex = 10;
            this.button_GenLevel.Text = "生成";
            this.button_GenLevel.UseVisualStyleBackColor = true;
            this.button_GenLevel.Click += new System.EventHandler(this.button_GenLevel_Click);
            // 
            // button_SelFile
            // 
            this.button_SelFile.Location = new System.Drawing.Point(221, 32);
            this.button_SelFile.Name = "button_SelFile";
            this.button_SelFile.Size = new System.Drawing.Size(26, 21);
            this.button_SelFile.TabIndex = 13;
            this.button_SelFile.Text = "...";
            this.button_SelFile.UseVisualStyleBackColor = true;
            this.button_SelFile.Click += new System.EventHandler(this.button_SelFile_Click);
            // 
            // textBox_FileName
            // 
            this.textBox_FileName.Location = new System.Drawing.Point(49, 32);
            this.textBox_FileName.Name = "textBox_FileName";
            this.textBox_FileName.ReadOnly = true;
            this.textBox_FileName.Size = new System.Drawing.Size(166, 21);
            this.textBox_FileName.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "文件：";
            // 
            // FormModifyLinkDwg
            // 
            this.AcceptButton = this.button_GenLevel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(275, 86);
            this.Controls.Add(this.button_SelFile);
            this.Controls.Add(this.textBox_FileName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_GenLevel);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.comboBox_PlanView);
            this.Controls.Add(this.label5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormModifyLinkDwg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "链接CAD";
            this.Load += new System.EventHandler(this.ModifyLevel_Load);
            this.TopToolStripPanel.ResumeLayout(false);
            this.TopToolStripPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
