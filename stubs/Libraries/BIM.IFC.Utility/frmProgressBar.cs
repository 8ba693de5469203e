// Replaces BIM.IFC.Utility (not served by any registry): frmProgressBar, a small progress window.
using System;
using System.Windows.Forms;

namespace BIM.IFC.Utility
{
    /// <summary>
    /// Shows how far a task has come; the maximum is shared by every progress window.
    /// Closing only hides it, so one window serves tasks run one after the other.
    /// </summary>
    public partial class frmProgressBar : Form
    {
        private static int maxValue;
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Fill };

        public frmProgressBar()
        {
            Width = 400;
            Height = 80;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(progressBar);
        }

        public static void InitialiseMaxValue(int max) { maxValue = max; }

        public void SetValue(int value)
        {
            progressBar.Maximum = Math.Max(maxValue, 1);
            progressBar.Value = Math.Min(value, progressBar.Maximum);
            Application.DoEvents();
        }

        public new void Close() { Hide(); }
    }
}
