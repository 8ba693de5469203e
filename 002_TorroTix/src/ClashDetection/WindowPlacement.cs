using System;
using System.Runtime.InteropServices;

namespace ClashDetection
{
    /// <summary>
    /// Window helpers of the clash forms.
    /// </summary>
    class WindowPlacement
    {
        /// <summary>
        /// Brings the window to the foreground and gives it the focus.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
