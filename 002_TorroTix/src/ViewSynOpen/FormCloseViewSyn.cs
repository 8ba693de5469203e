/*
 * A small always-on-top tool window with one button, shown while view synchronization runs.
 * Closing it either with the button or with the title-bar close box raises FormClosed. That
 * handler calls CommandViewSyn.Stop with the application given at construction, so both ways end
 * synchronization the same way.
 */
using Autodesk.Revit.UI;
using System;
using System.Windows.Forms;
using ViewSynOpen;

namespace BRIRODORRevit.ViewUi
{
    /// <summary>
    /// 视图同步开启时显示，点击关闭即结束同步
    /// </summary>
    public class FormCloseViewSyn : Form
    {
        private UIApplication uiapp;
        private Button buttonClose;

        public FormCloseViewSyn(UIApplication uiapp)
        {
            this.uiapp = uiapp;
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.buttonClose.Location = new System.Drawing.Point(12, 12);
            this.buttonClose.Size = new System.Drawing.Size(120, 28);
            this.buttonClose.Text = "关闭视图同步";
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.ClientSize = new System.Drawing.Size(144, 52);
            this.Controls.Add(this.buttonClose);
            // A fixed tool window cannot be resized. With ShowInTaskbar off it has no taskbar
            // entry, and TopMost keeps it above Revit's views.
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Text = "视图同步";
            this.FormClosed += new FormClosedEventHandler(this.FormCloseViewSyn_FormClosed);
            this.ResumeLayout(false);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FormCloseViewSyn_FormClosed(object sender, FormClosedEventArgs e)
        {
            NorviRenForOthers.ViewMod.CommandViewSyn.Stop(uiapp);
        }
    }
}
