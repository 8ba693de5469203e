using System;

namespace FreeDrawing
{
    public partial class WindowHandle
    {
        /// <summary>
        /// 窗口句柄: the one given at construction.
        /// </summary>
        public IntPtr Handle
        {
            get { return this._hwnd; }
        }
    }
}
