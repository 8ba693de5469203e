/*
 * Forwards mouse-move events from a MouseHook to AutoSelect_MouseMove and hands that method's int
 * result back to the hook unchanged. It also holds EEHData, the Revit Application and
 * UIApplication, an AutoClick callback taking three strings, and two long fields, longTime and
 * timeNow.
 */
#region Namespaces
using System.Windows.Forms;
using System;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB;
using BIM.Net.Win32API.Core;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.UI;

#endregion Namespaces

namespace CaculateNetheight.Trusteeship
{
    public partial class RegisterDrawML
    {
        #region param
        long longTime;

        long timeNow;
        private EEHData EEHData { get; set; }
        private Autodesk.Revit.ApplicationServices.Application Application { get; set; }
        private UIApplication UIApplication { get; set; }
        private MouseHook MouseHook { get; set; }
        private Action<string, string, string> AutoClick { get; set; }
        #endregion

        #region Event method
        private int MouseHook_MouseMove(object sender, MouseEventArgs e)
        {
            return AutoSelect_MouseMove(sender, e);
        }
        #endregion
    }
}
