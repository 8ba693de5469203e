/*
 * Brings a window, given by its handle, to the front through two user32 calls. If the first
 * attempt fails, it restores the window from minimized and retries; a zero handle does nothing.
 */
using System.Runtime.InteropServices;
using System.Windows;
namespace KMAPPMaster
{
    class SwitchFocus
    {
        [DllImport("user32", EntryPoint = "OpenIcon")]
        public static extern long OpenIcon(long hwnd);
        [DllImport("user32", EntryPoint = "SetForegroundWindow")]
        public static extern long SetForegroundWindow(long hwnd);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ActivateForm(long MyHndl)
        {
            if (MyHndl != 0)
            {
                long currntWindow;
                currntWindow = SetForegroundWindow(MyHndl);
                // A zero result means the window was not brought forward, so it is restored with
                // OpenIcon and tried once more.
                if (currntWindow == 0)
                {
                    OpenIcon(MyHndl);
                    SetForegroundWindow(MyHndl);
                }
            }
        }
    }
}
