/*
 * Installs a Windows mouse hook that acts on the next right-button press. It searches top-level
 * windows for a child control with a given caption, clicks that control by message if a window
 * titled "警告" is open, and then removes itself. StartHook must run first. The hook handle in
 * hMouseHook is the state that StartHook, StopHook and the hook procedure share. The found control
 * handle is static, so every instance shares it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace ModelingTools
{
    class RvtMsgHook
    {
        /// <summary>
        /// Held in a field so the delegate passed to SetWindowsHookEx stays reachable and isn't
        /// collected while native code can still call it.
        /// </summary>
        HookProc MouseHookProcedure;
        private IntPtr revitHandle = new IntPtr();
        /// <summary>
        /// 0xF5 is the value of BM_CLICK, which makes a button behave as if clicked.
        /// </summary>
        private const int WM_CLICK = 0xF5;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_RBUTTONUP = 0x0205;
        /// <summary>
        /// Zero means no hook is installed, and StartHook, StopHook and the hook procedure all keep
        /// it in that meaning.
        /// </summary>
        private int hMouseHook = 0;
        private Process CurrentProcess = Process.GetCurrentProcess();
        internal delegate bool EnumWindowProc(IntPtr hWnd, IntPtr parameter);
        private delegate int HookProc(int nCode, int wParam, IntPtr lParam);

        [DllImport("user32", EntryPoint = "EnumChildWindows")]
        internal static extern bool EnumChildWindows(IntPtr window, EnumWindowProc callback, IntPtr lparam);

        [DllImport("user32.dll", EntryPoint = "CallNextHookEx")]
        private static extern int CallNextHookEx(int idHook, int nCode, int wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        internal static extern IntPtr FindWindow(String ClassName, String WindowNamw);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        internal static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", EntryPoint = "SetWindowsHookEx")]
        private static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll", EntryPoint = "UnhookWindowsHookEx")]
        public static extern bool UnhookWindowsHookEx(int hHook);

        [DllImport("kernel32.dll", EntryPoint = "GetModuleHandle")]
        public static extern IntPtr GetModuleHandle(string name);
        static IntPtr finishBt = new IntPtr();

        public RvtMsgHook()
        {
            MouseHookProcedure = new HookProc(MouseHookProc);
        }

        private int MouseHookProc(int nCode, int wParam, IntPtr lParam)
        {
            // A negative code means the event must be passed on without processing.
            if (nCode < 0)
            {
                return CallNextHookEx(hMouseHook, nCode, wParam, lParam);
            }
            bool flag = true;
            // Only a right-button press starts the search and the click.
            if (wParam == WM_RBUTTONDOWN)
            {
                // revitHandle stays zero, so the enumeration runs over top-level windows and calls
                // FindChildClassHwnd for each one until it finds the control.
                if (EnumChildWindows(revitHandle, RvtMsgHook.FindChildClassHwnd, IntPtr.Zero))
                {
                    if (revitHandle == IntPtr.Zero)
                    {
                        flag = false;
                    }
                }

            }
            int result;
            if (!flag)
            {
                result = CallNextHookEx(hMouseHook, nCode, wParam, lParam);
            }
            else
            {
                if (wParam == WM_RBUTTONDOWN)
                {
                    SetOk();
                    // The hook removes itself after the first right-button press it handles, so
                    // each StartHook covers one click.
                    if (UnhookWindowsHookEx(hMouseHook))
                    {
                        hMouseHook = 0;
                    }
                }
                // Returning 0 without calling CallNextHookEx means later hooks in the chain don't
                // receive this event.
                result = 0;
            }
            return result;
        }

        private void SetOk()
        {
            var hWnd = FindWindow(null, "警告"); // 获取标题为"警告"的窗口的句柄
            if (hWnd != IntPtr.Zero)
            {
                SendMessage(RvtMsgHook.finishBt, WM_CLICK, IntPtr.Zero, 0);
            }
        }

        internal static bool FindChildClassHwnd(IntPtr hwndParent, IntPtr lParam)
        {
            bool result;
            if (hwndParent == IntPtr.Zero)
            {
                result = true;
            }
            else
            {
                // Checks only for a direct child with this exact caption. A match is stored in
                // finishBt, and returning false stops the enumeration.
                IntPtr hwndChildAfter = FindWindowEx(hwndParent, IntPtr.Zero, null, "亩\r\n");
                if (hwndChildAfter != IntPtr.Zero)
                {
                    RvtMsgHook.finishBt = hwndChildAfter;
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }
        public void StartHook()
        {
            if (hMouseHook == 0)
            {
                IntPtr hInstance = GetModuleHandle("User32");
                // 7 is WH_MOUSE, and thread id 0 requests the hook for all threads on the desktop.
                hMouseHook = SetWindowsHookEx(7, MouseHookProcedure, hInstance, 0);
            }
        }

        public void StopHook()
        {
            if (hMouseHook != 0)
            {
                if (UnhookWindowsHookEx(hMouseHook))
                {
                    hMouseHook = 0;
                }
            }
        }
    }
}
