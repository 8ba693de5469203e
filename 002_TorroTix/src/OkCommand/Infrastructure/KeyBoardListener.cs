using System;
using System.Windows.Forms;
using Gma.System.MouseKeyHook;

namespace OkCommand.Infrastructure
{
    /// <summary>
    /// Listens to the keyboard across the whole session and tells when the search key (Ctrl+Shift+F) is pressed.
    /// </summary>
    public sealed class KeyBoardListener : IDisposable
    {
        private IKeyboardMouseEvents hook;

        public event EventHandler SearchKeyPressed;

        public KeyBoardListener()
        {
            hook = Hook.GlobalEvents();
            hook.KeyDown += OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Shift && e.KeyCode == Keys.F)
            {
                SearchKeyPressed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            if (hook != null)
            {
                hook.KeyDown -= OnKeyDown;
                hook.Dispose();
                hook = null;
            }
        }
    }
}
