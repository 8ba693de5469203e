// Replaces BIM.Net.Win32API (not served by any registry): the Helper that makes a window handle an owner for WinForms windows.
using System;
using System.Windows.Forms;

namespace BIM.Net.Win32API
{
    /// <summary>A window handle, given as a number, as the owner of a WinForms window.</summary>
    public partial class Helper : IWin32Window
    {
        public Helper(long hwnd) { Handle = new IntPtr(hwnd); }
        public IntPtr Handle { get; }
    }
}
