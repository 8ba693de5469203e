/*
 * A small dialog lists the given names and reports which one the user chose. The caller constructs
 * it with the names, shows it, and then reads isPressOK and outSelViewIndex. OK and a double-click
 * both set the flag and take ListBox.SelectedIndex. Cancel clears the flag, and closing by the
 * title bar leaves it false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace NetHeightAnalysis
{
    public class UIJumpViewForm : Form
    {
        public bool isPressOK;
        /// <summary>
        /// The constructor preselects the item at this index, which is still 0 at that point, so
        /// the first name starts selected. With an empty list nothing is selected, and OK returns
        /// -1.
        /// </summary>
        public int outSelViewIndex = 0;

        public UIJumpViewForm(List<string> typeName)
        {
            int count = 0;

            InitializeComponent();
            foreach (string view in typeName)
            {
                this.ViewList.Items.Add(view);
                if (outSelViewIndex == count)
                    ViewList.SelectedIndex = count;
                count++;
            }
            this.Refresh();
        }
        private void UIJumpViewForm_Load(object sender, EventArgs e)
        {

        }
        private void ViewList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            isPressOK = true;
            outSelViewIndex = ViewList.SelectedIndex;
            this.Close();
        }

        private void UIJumpViewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void Ok_button_Click(object sender, EventArgs e)
        {
            isPressOK = true;
            outSelViewIndex = ViewList.SelectedIndex;
            this.Close();
        }

        private void Cancel_button_Click(object sender, EventArgs e)
        {
            isPressOK = false;
            this.Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIJumpViewForm));
            this.ViewList = new System.Windows.Forms.ListBox();
            this.Ok_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ViewList
            // 
            resources.ApplyResources(this.ViewList, "ViewList");
            this.ViewList.FormattingEnabled = true;
            this.ViewList.Name = "ViewList";
            this.ViewList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ViewList_MouseDoubleClick);
            // 
            // Ok_button
            // 
            resources.ApplyResources(this.Ok_button, "Ok_button");
            this.Ok_button.Name = "Ok_button";
            this.Ok_button.UseVisualStyleBackColor = true;
            this.Ok_button.Click += new System.EventHandler(this.Ok_button_Click);
            // 
            // Cancel_button
            // 
            resources.ApplyResources(this.Cancel_button, "Cancel_button");
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.UseVisualStyleBackColor = true;
            this.Cancel_button.Click += new System.EventHandler(this.Cancel_button_Click);
            // 
            // UIJumpViewForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Cancel_button);
            this.Controls.Add(this.Ok_button);
            this.Controls.Add(this.ViewList);
            this.Name = "UIJumpViewForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UIJumpViewForm_FormClosed);
            this.Load += new System.EventHandler(this.UIJumpViewForm_Load);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox ViewList;
        private System.Windows.Forms.Button Ok_button;
        private System.Windows.Forms.Button Cancel_button;
    }
}
