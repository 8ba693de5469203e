namespace CaculateNetheight.Trusteeship
{
    public partial class CompareElement
    {
        /// <summary>
        /// Two elements are the same when their ids are.
        /// </summary>
        public bool Equals(Autodesk.Revit.DB.Element x, Autodesk.Revit.DB.Element y)
        {
            if (x == null || y == null)
                return x == y;
            return x.Id.IntegerValue == y.Id.IntegerValue;
        }

        public int GetHashCode(Autodesk.Revit.DB.Element obj)
        {
            return obj.Id.IntegerValue.GetHashCode();
        }
    }

    public partial class WindowHandle
    {
        public WindowHandle(System.IntPtr handle)
        {
            this.handle = handle;
        }

        public System.IntPtr Handle
        {
            get { return handle; }
        }
    }

    public static partial class UnitChange
    {
        /// <summary>
        /// Millimetres to Revit's internal feet: 304.8 mm make a foot.
        /// </summary>
        public static double MMToFt(this double mm)
        {
            return mm / 304.8;
        }

        /// <summary>
        /// Revit's internal feet to millimetres.
        /// </summary>
        public static double FtToMM(this double ft)
        {
            return ft * 304.8;
        }
    }
}

namespace CaculateNetheight.Trusteeship
{
    public partial class RegisterDrawML
    {
        /// <summary>
        /// While the pointer moves, the drawing is refreshed at most every 100 ms: the shared
        /// external event is raised so its handler redraws the temporary lines. Returns 0, so the
        /// hook passes the move on.
        /// </summary>
        private int AutoSelect_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            timeNow = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
            if (timeNow - longTime < 100)
                return 0;
            longTime = timeNow;
            if (EEHData != null && EEHData.ExternalEvent != null && !EEHData.IsIdling)
                EEHData.ExternalEvent.Raise();
            return 0;
        }
    }

    public partial class RegisterRightKeyDownEvent
    {
        /// <summary>
        /// A right click ends the drawing the way Esc would: AutoClick presses the cancel button
        /// of Revit's window. Clicks within 300 ms of the last one are ignored. Returns 0, so the
        /// hook passes the click on.
        /// </summary>
        private int FindClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
                return 0;
            timeNow = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
            if (timeNow - longTime < 300)
                return 0;
            longTime = timeNow;
            if (AutoClick != null)
                AutoClick("Autodesk Revit", "Button", "取消");
            return 0;
        }
    }
}

namespace CaculateNetheight.Trusteeship
{
    public partial class ExternalEventHandler
    {
        /// <summary>
        /// Redraws the temporary lines while the pointer moves: the lines drawn last time are
        /// deleted; unless the drawing is over (IsTempDelete), the model lines of each group in
        /// MLs are turned into closed loops and drawn again as detail lines in the active view.
        /// </summary>
        public void Execute(Autodesk.Revit.UI.UIApplication app)
        {
            EEHData.IsIdling = true;
            Autodesk.Revit.DB.Document doc = EEHData.Document ?? app.ActiveUIDocument.Document;
            if (EEHData.TempElements == null)
                EEHData.TempElements = new System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>();
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, GetName()))
            {
                t.Start();
                if (EEHData.TempElements.Count > 0)
                {
                    doc.Delete(EEHData.TempElements);
                    EEHData.TempElements.Clear();
                }
                if (!EEHData.IsTempDelete && EEHData.MLs != null)
                {
                    System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.Curve>> curvess = new System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.Curve>>();
                    foreach (System.Collections.Generic.List<Autodesk.Revit.DB.ElementId> ids in EEHData.MLs)
                    {
                        System.Collections.Generic.List<Autodesk.Revit.DB.Curve> curves = new System.Collections.Generic.List<Autodesk.Revit.DB.Curve>();
                        foreach (Autodesk.Revit.DB.ElementId id in ids)
                        {
                            Autodesk.Revit.DB.LocationCurve lc = doc.GetElement(id)?.Location as Autodesk.Revit.DB.LocationCurve;
                            if (lc != null) curves.Add(lc.Curve);
                        }
                        if (curves.Count > 0) curvess.Add(curves);
                    }
                    if (curvess.Count > 0)
                    {
                        System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> roomPoints = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
                        foreach (Autodesk.Revit.DB.CurveLoop loop in GetLopByLine(curvess, ref roomPoints))
                        {
                            foreach (Autodesk.Revit.DB.Curve c in loop)
                                EEHData.TempElements.Add(doc.Create.NewDetailCurve(doc.ActiveView, c).Id);
                        }
                    }
                }
                t.Commit();
            }
            EEHData.IsIdling = false;
        }

        public string GetName()
        {
            return "CaculateNetheight.Trusteeship";
        }

        /// <summary>
        /// True for a straight line; arcs and other curves take the other branch of GetLopByLine.
        /// </summary>
        private bool IsLineCurve(Autodesk.Revit.DB.Curve curve)
        {
            return curve is Autodesk.Revit.DB.Line;
        }
    }
}
