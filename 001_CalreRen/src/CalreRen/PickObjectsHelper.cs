using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Gma.System.MouseKeyHook;
using static CalreRen.NativeMethods;

namespace CalreRen
{
    /// <summary>
    /// Revit中按ESC退出复杂选择的问题
    /// </summary>
    public class PickObjectsHelper
    {
        private IntPtr m_finish = GetFocus();

        private IKeyboardMouseEvents m_hk = null;

        private int mouseClickCounter = 0;

        public static LanguageType mRevitLanguage;

        [DllImport("user32", EntryPoint = "GetFocus", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetFocus();

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// 开始监视
        /// </summary>
        public void StartHook()
        {
            mRevitLanguage = MyRevitBase.MyBaseapp.uiapp.Application.Language;

            if (m_hk == null)
            {
                m_hk = Hook.GlobalEvents();
                m_hk.MouseDown += new MouseEventHandler(MouseDownProc);
                m_hk.KeyDown += new System.Windows.Forms.KeyEventHandler(KeyDownProc);
                m_hk.KeyUp += new System.Windows.Forms.KeyEventHandler(KeyUpProc);
            }
        }

        /// <summary>
        /// 停止监视
        /// </summary>
        public void StopHook()
        {
            if (m_hk is null) return;

            m_hk.MouseDown -= MouseDownProc;
            m_hk.KeyDown -= KeyDownProc;
            m_hk.KeyUp -= KeyUpProc;
            m_hk.Dispose();
            m_hk = null;
        }

        /// <summary>
        /// 【鼠标按键事件】
        /// 该函数就是当你按下鼠标时的事件，实例涉及到了鼠标坐标的获取和屏幕有效句柄的判断，你也可以通过改写该函数实现其他功能。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void MouseDownProc(object sender, MouseEventArgs e)
        {
            try
            {
                IntPtr hR = GetForegroundWindow();

                if (mRevitLanguage == LanguageType.English_USA)
                {
                    if (hR.ToInt32() == this.m_finish.ToInt32()
                        || (hR.ToInt32() != this.m_finish.ToInt32()
                         && FindChildClassHwnd(hR, HWNDREVITDX))
                        )
                    {
                        // 是否由程序自动点击（在使用ExternalEvent 调用Revit 时这种操作会用到）
                        var ClickType = 1;
                        var isautoclick = GetAutoClick();
                        if (isautoclick == 1) ClickType = 2;

                        mouseClickCounter = mouseClickCounter + ClickType;
                    }
                }
                else
                {
                    mouseClickCounter++;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 处理按下Esc后的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void KeyDownProc(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            bool fff = false;
            if (e.KeyCode == Keys.Escape)
            {
#if !REVIT2013
                IntPtr intPtr = GetForegroundWindow();
                if (intPtr.ToInt32() == HWNDREVIT.ToInt32())
                {
                    if (GetMouseClickedNumnber() != -1)
                    {
                        ResetMouseClickedNumber();
                    }
                    ResetAutoClick();
                    RaiseFocusToRevit();
                }
                else
                {
                    if (intPtr.ToInt32() != HWNDREVIT.ToInt32())
                    {
                        e.Handled = fff; 
                    }
                }
#endif
            }
        }

        /// <summary>
        /// 处理松开Esc后的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void KeyUpProc(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            bool fff = false;
            if (e.KeyCode == Keys.Escape)
            {
                if (GetForegroundWindow().ToInt32() != HWNDREVIT.ToInt32())
                {
                    e.Handled = fff;
                }
            }
        }
        /// <summary> 
        /// 【此方法是按下取消按键后的事件】
        /// 判断FormTool的上一级是不是revit界面 
        /// </summary> 
        /// <param name="hwndParent">FormTool的句柄</param>
        /// <param name="lParam">revit界面句柄地址</param>
        /// <returns>true： Form提示的上级是revit界面</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokeMethodVisibilityShouldNotBeProtected")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification ="CP-20250527-1022")]
        private bool FindChildClassHwnd(IntPtr hwndParent, IntPtr lParam)
        {
            StopHook();

            IntPtr checkHwnd = IntPtr.Zero;

            EnumWindowProc callBack = delegate (IntPtr hwnd, System.IntPtr lParam1)
            {
                string name = MyRevitBase.MyBase.GetWindowClassName(hwnd);
                if (name == "RevitKeyboardControldHwnd")
                {
                    checkHwnd = hwnd;
                }

                return true;
            };

            EnumChildWindows(hwndParent, callBack, lParam);

            if ((int)checkHwnd <= 0)
            {
                StartHook();

                // Form提示的最近可视化父级窗口句柄是否等于指定的句柄，这里的检查方式有点类似追根溯源(起始句柄和目标句柄)
                return (int)hwndParent == (int)NativeMethods.HWNDREVIT;
            }
            else
            {
                IntPtr intPtr1 = NativeMethods.EnableWindow(checkHwnd, false);
                IntPtr intPtr2 = NativeMethods.EnableWindow(checkHwnd, true);
#if REVIT2013 || REVIT2014 || REVIT2015 || REVIT2016
                NativeMethods.SendMessage(checkHwnd, 256, 27, 65537);
                NativeMethods.SendMessage(checkHwnd, 257, 27, 65537);
#else
                NativeMethods.PostMessage(checkHwnd, NativeMethods.WM_KEYDOWN, new IntPtr(27), new IntPtr(65537));
                NativeMethods.PostMessage(checkHwnd, NativeMethods.WM_KEYUP, new IntPtr(27), new IntPtr(65537));
#endif
            }
            return true;
        }
    }
}
