/*
 * Watches global mouse moves through a MouseKeyHook hook and passes focus between a modeless
 * WinForms form and the Revit main window. Enabled starts or stops the hook. MouseMoveProc sets
 * cursorStayForm once the cursor is seen outside the form's bounds. When the cursor comes back
 * inside, it calls SetFocus on the form and clears the flag. EventModelessActionHandler reads the
 * same flag from Revit's side and activates the main window while the cursor is out and the form
 * is still in the foreground. The flag is the only state the hook callback and the idle handler
 * share.
 */
using System;
using System.Windows.Forms;
using Gma.System.MouseKeyHook;
using MW = System.Windows;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CalreRen
{
    /// <summary>
    /// 【光标离开非模式对话框】
    /// </summary>
    public class CursorLeaveModeless
    {
        /// <summary>
        /// Global hook object; it is non-null exactly while monitoring is on, which is all that
        /// Enabled reports.
        /// </summary>
        private IKeyboardMouseEvents m_hk = null;

        public Form modelessForm;

        /// <summary>
        /// Set true by any mouse move seen outside the form. EventModelessActionHandler reads it,
        /// and the re-entry branch clears it after handing focus back to the form.
        /// </summary>
        private bool cursorStayForm = false;

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", EntryPoint = "SetActiveWindow")]
        public static extern IntPtr SetActiveWindow(IntPtr hwnd);

        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "GetFocus", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr GetFocus(); 

        /// <summary>
        /// The managed name SetFocus is bound to the user32 entry point SetForegroundWindow, so
        /// calling it brings the whole window to the foreground rather than setting keyboard focus
        /// on a control.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetFocus(IntPtr hWnd);

        /// <summary>
        /// 【构造函数】
        /// </summary>
        /// <param name="form">Form</param>
        public CursorLeaveModeless(Form form)
        {
            modelessForm = form;
        }

        /// <summary>
        /// 是否监听光标位置：设为 true 开始，设为 false 停止
        /// </summary>
        public bool Enabled
        {
            get { return m_hk != null; }
            set
            {
                if (value)
                    StartFocusAutoSwitchMode();
                else
                    StopFocusAutoSwitchMode();
            }
        }

        /// <summary>
        /// 【空闲时调用】光标已离开非模式窗体而窗体仍在前台时，把焦点还给 Revit 主窗口
        /// </summary>
        /// <param name="uiapp">UIApplication</param>
        public void EventModelessActionHandler(Autodesk.Revit.UI.UIApplication uiapp)
        {
            // Acts only after the cursor has left the form and while the form is still the
            // foreground window; in every other case Revit keeps whatever window is active.
            if (cursorStayForm && modelessForm != null && GetForegroundWindow() == modelessForm.Handle)
            {
                SetActiveWindow(uiapp.MainWindowHandle);
            }
        }

        /// <summary>
        /// 【当非模式窗体为BIMStruct特色的Form时，需要监听光标位置】
        /// </summary>
        public void StartFocusAutoSwitchMode()
        {
            // The null guard stops a second Start from attaching another hook, which would run
            // MouseMoveProc twice per move.
            if (m_hk == null)
            {
                m_hk = Hook.GlobalEvents();
                m_hk.MouseMove += MouseMoveProc;
            }
        }


        /// <summary>
        /// 停止监视
        /// </summary>
        public void StopFocusAutoSwitchMode()
        {
            if (m_hk is null) return;

            // Unsubscribe before Dispose. Nulling the field afterwards makes Enabled report false
            // and lets StartFocusAutoSwitchMode create a fresh hook later.
            m_hk.MouseMove -= MouseMoveProc;
            m_hk.Dispose();
            m_hk = null;
        }

        /// <summary>
        /// 【光标位置移动事件】
        /// 使用键盘和鼠标钩子，监视光标位置。
        /// 根据光标是否在模式化Form中自动切换焦点。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void MouseMoveProc(object sender, MouseEventArgs e)
        {
            try
            {
                IntPtr fattherHwnd = GetForegroundWindow();
                IntPtr intPtr = GetFocus();
                int X = System.Windows.Forms.Cursor.Position.X;
                int Y = System.Windows.Forms.Cursor.Position.Y;
                // Strict comparisons against the form's screen bounds. With Location (100,50) and
                // size 400x300, X 101..499 and Y 51..349 count as inside, and the border pixels
                // count as outside.
                if (X > modelessForm.Location.X && X < modelessForm.Location.X + modelessForm.Width && Y > modelessForm.Location.Y && Y < modelessForm.Location.Y + modelessForm.Height)
                {
                    List<Control> allControls = new List<Control>();
                    // Form.FromHandle gives null for a foreground window that is not a WinForms
                    // form, and the resulting exception is swallowed by the catch below. A
                    // dropped-down ComboBox whose parent holds focus sets flag.
                    FormControlMemory.SearchAllControls(System.Windows.Forms.Form.FromHandle(fattherHwnd), ref allControls);
                    bool flag = false;
                    foreach (Control item in allControls)
                    {
                        if (item is ComboBox)
                        {
                            ComboBox cb = item as ComboBox;
                            if (intPtr == cb.Parent.Handle && cb.DroppedDown)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
                    // Guarded by cursorStayForm, so this fires only on the first move back inside
                    // after the cursor was out. Clearing the flag stops it from re-raising the
                    // form on every later move.
                    if (((!flag && fattherHwnd != modelessForm.Handle) || GetFocus() != modelessForm.Handle || GetFocus() != this.modelessForm.Handle) && this.cursorStayForm)
                    {
                        SetFocus(modelessForm.Handle);
                        cursorStayForm = false;
                        return;
                    }
                }
                else
                {
                    // Any move outside the bounds arms both the idle handler and the re-entry
                    // branch above.
                    cursorStayForm = true;
                }
            }
            catch (Exception)
            { }
        }
    }
}
