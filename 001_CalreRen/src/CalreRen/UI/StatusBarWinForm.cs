using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.BRIRODOR.CalreRen.UI
{
    /// <summary>
    /// 进度窗体：一行说明与一条进度条；范围为 0 时进度条来回滚动。
    /// </summary>
    public class StatusBarWinForm : Form
    {
        private Label m_caption;
        private ProgressBar m_progress;
        private int m_continueCount;

        public StatusBarWinForm()
        {
            Text = "BRIRODOR";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(360, 64);
            TopMost = true;
            m_caption = new Label { Location = new Point(8, 8), Size = new Size(344, 20) };
            m_progress = new ProgressBar { Location = new Point(8, 32), Size = new Size(344, 20) };
            Controls.Add(m_caption);
            Controls.Add(m_progress);
        }

        public void SetStatusBarCaptionAndRange(string caption, int range)
        {
            m_caption.Text = caption;
            m_progress.Style = range == 0 ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
            m_progress.Maximum = range;
            m_progress.Value = 0;
            Application.DoEvents();
        }

        /// <summary>
        /// 滚动的速度（毫秒一格）。
        /// </summary>
        public void SetContinueCount(int count)
        {
            m_continueCount = count;
            m_progress.MarqueeAnimationSpeed = count;
        }

        public void HideForm()
        {
            Hide();
        }
    }
}
