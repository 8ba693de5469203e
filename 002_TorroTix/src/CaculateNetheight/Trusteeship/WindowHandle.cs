/*
 * Implements IWin32Window around a native window handle kept in a private field.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace CaculateNetheight.Trusteeship
{
    public partial class WindowHandle : IWin32Window
    {
        private IntPtr handle;
    }
}
