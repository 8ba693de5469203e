/*
 * Wraps a native window handle as an IWin32Window so that WinForms dialogs can take it as their
 * owner.
 */
using System;
using System.Windows.Forms;

public class OTWindowHandle : IWin32Window
{
    private IntPtr _hwnd;

    public OTWindowHandle(IntPtr h)
    {
        _hwnd = h;
    }

    public IntPtr Handle
    {
        get { return _hwnd; }
    }
}
