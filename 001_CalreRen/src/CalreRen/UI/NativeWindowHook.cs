/*
 * A NativeWindow tied to one form that drops its handle once the form's handle is destroyed,
 * passing every message to default handling.
 */
using System;
using System.Windows.Forms;

namespace CalreRen.UI
{
    internal class NativeWindowHook : NativeWindow
    {
        // Constants for window messages
        private const int WM_CLOSE = 0x0010;

        Form m_Form;

        public NativeWindowHook(Form frm)
        {
            m_Form = frm;
            m_Form.HandleDestroyed += new EventHandler(OnHandleDestroyed);
        }

        internal void OnHandleDestroyed(object sender, EventArgs e)
        {
            // Detaches from the destroyed window.
            ReleaseHandle();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

    }
}
