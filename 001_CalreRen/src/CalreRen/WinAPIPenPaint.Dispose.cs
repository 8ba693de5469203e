using System;

namespace CalreRen
{
    public partial class WinAPIPenPaint
    {
        /// <summary>
        /// Releases the device context taken from the view window; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            if (ptrDC != IntPtr.Zero)
            {
                ReleaseDC(hWnd, ptrDC);
                ptrDC = IntPtr.Zero;
            }
            disposed = true;
        }
    }
}
