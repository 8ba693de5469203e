/*
 * Installs a global keyboard hook while a pick runs in Revit. It reacts to the first Escape
 * pressed while the foreground window equals NativeMethods.HWNDREVIT. With a Simplified Chinese
 * Revit UI it calls ySendKeys with a space; with any other language it sets
 * OrderHelper.IsEscapeActived. Either way it then removes the hook. StartHook stores the Revit UI
 * language in a static field, which KeyDownProc reads.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Gma.System.MouseKeyHook;
using static CalreRen.NativeMethods;

namespace CalreRen
{
    /// <summary>
    /// Revit中按ESC退出复杂选择的问题
    /// </summary>
    public class PickObjectHelper
    {
        private IntPtr m_finish = GetFocus();

        private IKeyboardMouseEvents m_hk = null;

        private int mouseClickCounter;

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
            // The language is refreshed on every StartHook call, even when a hook already exists.
            mRevitLanguage = MyRevitBase.MyBaseapp.uiapp.Application.Language;
            // The null guard keeps a second StartHook from attaching another KeyDown handler.
            if (m_hk == null)
            {
                m_hk = Hook.GlobalEvents();
                m_hk.KeyDown += new System.Windows.Forms.KeyEventHandler(KeyDownProc);
            }
        }

        /// <summary>
        /// 停止监视
        /// </summary>
        public void StopHook()
        {
            if (m_hk == null) return;

            m_hk.KeyDown -= KeyDownProc;
            m_hk.Dispose();
            m_hk = null;
        }

        /// <summary>
        /// 处理按下Esc后的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyDownProc(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The m_hk check ignores key events that still arrive after StopHook has run.
            if (e.KeyCode == Keys.Escape && m_hk != null)
            {
                IntPtr hWnd = GetForegroundWindow();
                if (hWnd.ToInt32() == HWNDREVIT.ToInt32())
                {
                    if (mRevitLanguage == LanguageType.Chinese_Simplified)
                    {
                        this.ySendKeys(" ");
                    }
                    else
                    {
                        OrderHelper.IsEscapeActived = true;
                    }
                    // The hook is removed after the first handled Escape, so StartHook must be
                    // called again for the next pick.
                    StopHook();
                }
            }
        }
    }
}
