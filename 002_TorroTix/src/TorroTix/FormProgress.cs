/*
 * Holds the state of a progress dialog: a static instance slot, a start time and timer for elapsed
 * time, cancel flags, a task, and progress bar, label and cancel button controls.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using Cursor = System.Windows.Forms.Cursor;
using System.Threading;
using System.Threading.Tasks;
using CalreRen;

namespace TorroTix
{
    /// <summary>
    /// 显示数据的进度条。
    /// </summary>
    public class FormProgress : BRIRODORBaseForm
    {
        private static FormProgress m_frmtance = null;
        private DateTime m_startTime;
        private System.Timers.Timer m_progressTimer;

        //是否可以手动取消
        private bool m_bCanCel = false;
        private bool m_bSupportCancel = false;

        private Task m_task;

        /// <summary>
        /// Win32 window class style value that removes the window's Close button.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;

        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar_Run;
        private Label textBox_Tishi;
        private Label timeElapsedLabel;
        private Button btnCalcle;
    }
}
