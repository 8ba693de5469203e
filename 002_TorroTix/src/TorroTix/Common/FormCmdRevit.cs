using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalreRen;

namespace TorroTix.Common
{
    /// <summary>
    /// 模拟鼠标操作
    /// </summary>
    public class FormCmdRevit : Form
    {
        /// <summary>
        /// The enumeration of mouse event data XButtons
        /// </summary>
        public enum MouseEventDataXButtons : uint
        {
            /// <summary>
            /// XBUTTON1
            /// </summary>
            XBUTTON1 = 0x0001,

            /// <summary>
            /// XBUTTON2
            /// </summary>
            XBUTTON2 = 0x0002
        }

        /// <summary>
        /// The enumeration of mouse event flags
        /// </summary>
        [Flags()]
        public enum MouseEventFlags : uint
        {
            /// <summary>
            /// LEFTDOWN
            /// </summary>
            LEFTDOWN = 0x00000002,
            /// <summary>
            /// LEFTUP
            /// </summary>
            LEFTUP = 0x00000004,
            /// <summary>
            /// MIDDLEDOWN
            /// </summary>
            MIDDLEDOWN = 0x00000020,
            /// <summary>
            /// MIDDLEUP
            /// </summary>
            MIDDLEUP = 0x00000040,
            /// <summary>
            /// MOVE
            /// </summary>
            MOVE = 0x00000001,
            /// <summary>
            /// ABSOLUTE
            /// </summary>
            ABSOLUTE = 0x00008000,
            /// <summary>
            /// RIGHTDOWN
            /// </summary>
            RIGHTDOWN = 0x00000008,
            /// <summary>
            /// RIGHTUP
            /// </summary>
            RIGHTUP = 0x00000010,
            /// <summary>
            /// WHEEL
            /// </summary>
            WHEEL = 0x00000800,
            /// <summary>
            /// XDOWN
            /// </summary>
            XDOWN = 0x00000080,
            /// <summary>
            /// XUP
            /// </summary>
            XUP = 0x00000100
        }

        #region Mouse event operation
        /// <summary>
        /// With ABSOLUTE set, dx and dy are normalized to the range 0 through 65535 across the
        /// primary screen. Without it they are relative moves, and mouse acceleration applies to
        /// them. dwData holds the wheel delta for WHEEL, which is 120 per notch, or an XButtons
        /// value for XDOWN and XUP.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern void mouse_event(
            uint dwFlags,
            int dx,
            int dy,
            int dwData,
            int dwExtraInfo);
        /// <summary>
        /// Coordinates are screen pixels. A zero return means the cursor was not moved.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int SetCursorPos(int x, int y);
        private int nCount;
        #endregion
        /// <summary>
        /// A window handle of Revit.
        /// </summary>
        public WindowHandle RevitMain { private get; set; }

        /// <summary>
        /// Like RevitMain and UIDoc, this can only be read inside this form, and it stays null
        /// until the caller assigns it.
        /// </summary>
        public ElementId MonitorId { private get; set; }

        public UIDocument UIDoc { private get; set; }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so Tick work runs on this form's thread
        /// and is delayed while that thread is busy.
        /// </summary>
        private System.Windows.Forms.Timer m_timer;
    }

}
