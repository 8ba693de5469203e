/*
 * Forwards mouse-click events from a MouseHook to FindClick and returns FindClick's int result to
 * the hook. It also holds the UIApplication, the hook, an AutoClick callback taking three strings,
 * and two long fields, longTime and timeNow.
 */
using System;
using Autodesk.Revit.UI;
using BIM.Net.Win32API.Core;
using System.Windows.Controls;
using System.Windows.Forms;
using Autodesk.Revit.UI.Events;
using Window = System.Windows.Window;
using Documentserr = Autodesk.Revit.DB.Document;

namespace CaculateNetheight.Trusteeship
{
    public partial class RegisterRightKeyDownEvent
    {
        long longTime;

        long timeNow;
        #region param
        private UIApplication UIApplication { get; set; }
        private MouseHook MouseHook { get; set; }
        private Action<string, string, string> AutoClick { get; set; }
        #endregion

        #region Event method
        private int MouseHook_MouseClick(object sender, MouseEventArgs e)
        {
            return FindClick(sender, e);
        }
        #endregion
    }
}
