/*
 * Holds process-wide static state shared by the view-sync steps, plus a window owner whose Handle
 * returns the same fixed value on every read.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using NorviRenForOthers.ViewMod;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRODORRevit.ViewUi;

namespace ViewSynOpen
{
    static class ExecuteStatus
    {
        public static bool flag { get; set; }
        /// <summary>
        /// For each view, the points ZoomFit.Fit appends; Fit needs an entry here for each view
        /// before it runs.
        /// </summary>
        public static Dictionary<UIView, IList<XYZ>> uiviewDic { get; set; }

        public static IList<UIView> SelectViewList { get; set; }
        public static FormCloseViewSyn closeForm { get; set; }
        public static PlanarFace pf { get; set; }
        public static int createSolidCount { get; set; }
    }


    public class WindowsHandler : IWin32Window
    {
        public System.IntPtr Handle
        {
            get
            {
                return new System.IntPtr(-727);
            }
        }
    }
}
