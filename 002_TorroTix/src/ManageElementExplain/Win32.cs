/*
 * Declares the user32 GetDC call, which returns a device-context handle for a window.
 */
using System;
using System.Runtime.InteropServices;

namespace ManageElementExplain
{
    internal static class Win32
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);
    }
}
