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

            // Matches open views by name against the active view; First throws if none matches,
            // and duplicate names pick the first.
            UIView activeUIView = uiviewList.Select(uiview => new { uiview, eleview = doc.GetElement(uiview.ViewId) })
                .Where(a => a.eleview.Name.Equals(docActiveViewname))
                .Select(a => a.uiview)
                .First();

            XYZ rightTop = activeUIView.GetZoomCorners()[1];
            XYZ leftBottom = activeUIView.GetZoomCorners()[0];
            int x = Convert.ToInt32(rightTop.X);
            // Point sits one third down from the top edge: top 900, bottom 300 gives 900 - 400 =
            // 500.
            int y = Convert.ToInt32(rightTop.Y - 2 * (rightTop.Y - leftBottom.Y) / 3);

            CalreRen.Common.GcView.Instance.ptClick(x, y);

            Process p = Process.GetCurrentProcess();
            NativeClass.SetWindowPos(p.MainWindowHandle, -1, Convert.ToInt32(form.Location.X), Convert.ToInt32(form.Location.Y), form.Width, form.Height, 64U);
        }
    }
}
