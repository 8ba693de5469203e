/*
 * Wraps a raw window handle as an IWin32Window so it can be passed to Windows Forms calls that
 * take an owner window.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace FreeDrawing
{
    public partial class WindowHandle : IWin32Window
    {
        IntPtr _hwnd;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowHandle(IntPtr h)
        {
            try
            {
                this._hwnd = h;
            }
            catch (ApplicationException ex)
            {
                throw ex;
            }
        }
    }
}
