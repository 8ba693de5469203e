/*
 * Wraps a raw window handle in IWin32Window so it can serve as the owner of WinForms dialogs and
 * message boxes. The handle is stored as given.
 */
using System;
using System.Windows.Forms;
using System.Windows.Interop;
using Autodesk.Revit.UI;

namespace CalreRen
{
    /// <summary>
    /// 窗口句柄实现IWin32Window接口
    /// </summary>
    public class WindowHandle : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;

        /// <summary>
        /// 窗口实现IWin32Window
        /// </summary>
        /// <param name="h"></param>
        public WindowHandle(IntPtr h)
        {
            _hwnd = h;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
