/*
 * Shows a two-button prompt whose message is set through the public label1. The 继续 button sets
 * iscontinue to true and disposes the form, while 取消 only disposes it, so iscontinue stays false
 * and the caller reads the choice from that property.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;

namespace ClashDetection
{
    public class UIContinueForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button continuebutton;
        private System.Windows.Forms.Button cancel;
        public bool iscontinue { get; set; }
        public UIContinueForm()
        {
            InitializeComponent();
            string path = System.IO.Path.Combine(System.Reflection.Assembly.GetExecutingAssembly().Location, "BRIRODORRevitCommon.dll");
        }
        private void continuebutton_Click(object sender, EventArgs e)
        {
            this.iscontinue = true;
            // Dispose closes the window without setting DialogResult, so iscontinue is the only
            // record of the choice.
            this.Dispose();
        }
        private void cancel_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }
        private void UIContinueForm_Load(object sender, EventArgs e)
        {
            this.Select();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton lets the Enter key trigger 继续. label1 starts empty and AutoSize enlarges it
        /// once text is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIContinueForm));
            this.label1 = new System.Windows.Forms.Label();
            this.continuebutton = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 17);
            this.label1.TabIndex = 0;
            //
            // continue
            //
            this.continuebutton.Location = new System.Drawing.Point(218, 19);
            this.continuebutton.Name = "继续";
            this.continuebutton.Size = new System.Drawing.Size(74, 25);
            this.continuebutton.TabIndex = 1;
            this.continuebutton.Text = "继续";
            this.continuebutton.UseVisualStyleBackColor = false;
            this.continuebutton.Click += new System.EventHandler(this.continuebutton_Click);
            //
            // cancel
            //
            this.cancel.Location = new System.Drawing.Point(326, 19);
            this.cancel.Name = "取消";
            this.cancel.Size = new System.Drawing.Size(74, 25);
            this.cancel.TabIndex = 2;
            this.cancel.Text = "取消";
            this.cancel.UseVisualStyleBackColor = false;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            //
            // UIContinueForm
            //
            this.AcceptButton = this.continuebutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(425, 59);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.continuebutton);
            this.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "UIContinueForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "检测警示";
            this.Load += new System.EventHandler(this.UIContinueForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
