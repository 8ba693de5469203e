using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CalreRen
{
    internal static partial class NativeMethods
    {
        /// <summary>
        /// Revit 主窗口句柄
        /// </summary>
        internal static IntPtr HWNDREVIT
        {
            get { return Process.GetCurrentProcess().MainWindowHandle; }
        }

        /// <summary>
        /// Revit 视图（DirectX）窗口句柄，查找子窗口时作为参数传入
        /// </summary>
        internal static IntPtr HWNDREVITDX = IntPtr.Zero;

        /// <summary>
        /// 1：鼠标点击由程序自动发出（使用ExternalEvent 调用Revit 时）；0：由用户点击
        /// </summary>
        private static int autoClick = 0;

        /// <summary>
        /// 选择过程中鼠标点击的次数；-1 表示已复位
        /// </summary>
        private static int mouseClickedNumber = -1;

        internal static int GetAutoClick()
        {
            return autoClick;
        }

        internal static void ResetAutoClick()
        {
            autoClick = 0;
        }

        internal static int GetMouseClickedNumnber()
        {
            return mouseClickedNumber;
        }

        internal static void ResetMouseClickedNumber()
        {
            mouseClickedNumber = -1;
        }

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 将焦点还给 Revit 主窗口
        /// </summary>
        internal static void RaiseFocusToRevit()
        {
            SetForegroundWindow(HWNDREVIT);
        }

        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        internal static extern IntPtr EnableWindow(IntPtr hWnd, bool bEnable);
    }
}
