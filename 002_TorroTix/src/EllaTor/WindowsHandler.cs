/*
 * Wraps a raw window handle, such as CmdData.WindowHandle, as an IWin32Window so that WinForms
 * dialogs can take it as their owner.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace EllaTor
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public class WindowsHandler : IWin32Window
    {
        private IntPtr mainWindowHandle;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mainWindowHandle"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowsHandler(IntPtr mainWindowHandle)
        {
            // The handle is stored as given and is never checked or changed.
            this.mainWindowHandle = mainWindowHandle;
        }

        /// <summary>
        /// 主窗体句柄
        /// </summary>
        public IntPtr Handle { [MethodImpl(MethodImplOptions.NoInlining)] get { return mainWindowHandle; } }
    }
}
