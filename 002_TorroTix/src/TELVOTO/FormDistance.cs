/*
 * Shows a single distance value in a small form placed in the bottom-right corner of the primary
 * screen's working area. Callers update the value through SetDistance and close the form through
 * CloseMe.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TELVOTO
{
    public partial class FormDistance : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox tbDistance;
        private System.Windows.Forms.Label label1;

        public FormDistance()
        {
            InitializeComponent();
        }

        public void SetDistance(double dist)
        {
            // Custom format with a group separator, at least two integer digits and one decimal.
            // For example, 1234.56 shows as "1,234.6" and 5 shows as "05.0", using the current
            // culture's separators.
            tbDistance.Text = string.Format("{0:0,0.0}", dist);
        }

        private void FormDistance_Load(object sender, EventArgs e)
        {
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            // Subtracts the form's own size from the working area's width and height so that the
            // whole form stays inside it.
            this.Location = new Point(workingArea.Width - this.Width, workingArea.Height - this.Height);
        }

        public void CloseMe()
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
