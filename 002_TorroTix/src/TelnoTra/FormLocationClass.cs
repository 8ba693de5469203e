/*
 * Finds the window of the active view among the open Revit views and sends a click to a point on
 * that window's right edge. It then re-applies the given form's own location and size through a
 * native window-position call.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Diagnostics;

namespace TelnoTra
{
    class FormLocationClass
    {
        public static void FormLocation(UIDocument uiDoc, Form form)
        {
            IList<UIView> uiviewList = uiDoc.GetOpenUIViews();
            Document doc = uiDoc.Document;
            string docActiveViewname = doc.ActiveView.Name;

            // Open views are matched to the active one by name, and First throws if no open view
            // has that name.
            UIView activeUIView = uiviewList.Select(uiview => new { uiview, eleview = doc.GetElement(uiview.ViewId) })
                .Where(a => a.eleview.Name.Equals(docActiveViewname))
                .Select(a => a.uiview)
                .First();

            Autodesk.Revit.DB.Rectangle rect = activeUIView.GetWindowRectangle();
            int x = rect.Right;
            // Point sits two thirds down from the top edge, in screen pixels: top 300, bottom 900
            // gives 300 + 400 = 700.
            int y = rect.Top + 2 * (rect.Bottom - rect.Top) / 3;

            CalreRen.Common.GcView.Instance.ptClick(x, y);

            Process p = Process.GetCurrentProcess();
            // The form's location and size are passed back unchanged, so this call only alters its
            // window order and flags.
            NativeClass.SetWindowPos(form.Handle, -1, Convert.ToInt32(form.Location.X), Convert.ToInt32(form.Location.Y), form.Width, form.Height, 64U);
        }
    }
}
