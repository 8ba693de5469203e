using System;
using System.Runtime.InteropServices;

namespace TelnoTra
{
    /// <summary>
    /// Win32 窗口调用
    /// </summary>
    internal static class NativeClass
    {
        [DllImport("user32.dll")]
        internal static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
    }
}
