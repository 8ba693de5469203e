/*
 * Keeps all open views in a fixed set at one zoom region, and refits a view named {3D} when
 * certain 3D views are activated. Start attaches the ViewActivated and Idling handlers and Stop
 * detaches them, so each Start needs a matching Stop with the same UIApplication. On each Idling
 * pass, when the active view is in Views, its two zoom corners are pushed to every open view in
 * Views. DTL.ifViews is shared state set after the first such pass, and DTL.docs supplies the
 * titles tested on activation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using ric = Autodesk.Revit.DB.RevitLinkInstance;

namespace ClashDetection
{
    public class LinkViews
    {
        public ReadOnlyCollection<View> Views { get; private set; }

        public LinkViews(IList<View> views)
        {
            // ReadOnlyCollection wraps the given list instead of copying it, so callers cannot
            // change Views through this property.
            Views = new ReadOnlyCollection<View>(views);
        }

        public void Start(UIApplication uiApplication)
        {
            // Calling Start twice attaches each handler twice, so each event would then run them
            // twice.
            uiApplication.ViewActivated += OnViewActivated;
            uiApplication.Idling += OnIdling;
        }

        public void Stop(UIApplication uiApplication)
        {
            uiApplication.ViewActivated -= OnViewActivated;
            uiApplication.Idling -= OnIdling;
        }

        private void OnViewActivated(object sender, ViewActivatedEventArgs e)
        {
            var up = sender as UIApplication;

            var acview = e.CurrentActiveView;

            var uDoc = up.ActiveUIDocument;

            var doc = uDoc.Document;

            // DTL.docs must be set before any view is activated, because Any throws on a null
            // list.
            var ifLinkView = DTL.docs.Any(d => d.Title == acview.Name);

            // Only a 3D view outside Views whose name equals some document title passes.
            if (Views.All(v => v.Id != acview.Id) && ifLinkView && acview.ViewType.ToString()=="ThreeD")
            {
                var allView3d = new List<View3D>();

                var colletor = new FilteredElementCollector(doc);

                colletor.OfClass(typeof(View3D));

                var elements = from x in colletor where x != null select (View3D)x;

                allView3d.AddRange(elements);

                var myview = allView3d.FirstOrDefault(v => v.Name == "{3D}");

                if (myview != null)
                {
                    // Both zoom calls act on the open UI view of the view named {3D}, not on the
                    // activated view; nothing happens if that view is not open.
                    var uiView = uDoc.GetOpenUIViews().FirstOrDefault(v => v.ViewId == myview.Id);

                    if (uiView != null)
                    {
                        uiView.ZoomAndCenterRectangle(new XYZ(0, 0, 0), new XYZ(0, 0, 0));

                        uiView.ZoomToFit();
                    }
                }
            }
        }

        private void OnIdling(object sender, IdlingEventArgs e)
        {
            var up = sender as UIApplication;

            var uiDoc = up.ActiveUIDocument;

            if (uiDoc == null) return;

            var views = uiDoc.GetOpenUIViews();

            // The source is the open view of the active view, when it has two zoom corners. Those
            // corners are then applied to every open view in Views.
            var uView = up.ActiveUIDocument.GetOpenUIViews().FirstOrDefault(u => u.ViewId == up.ActiveUIDocument.ActiveView.Id && u.GetZoomCorners().Count == 2);

            if (uView != null && Views.Any(v => v.Id == uView.ViewId))
            {
                var view = Views.FirstOrDefault(v => v.Id == uView.ViewId);

                var point3D = uView.GetZoomCorners();

                // Here the active view is already known to be in Views, so the branch taken
                // depends only on DTL.ifViews.
                var flag = Views.Any(v => v.Id == up.ActiveUIDocument.ActiveView.Id);

                if (flag && !DTL.ifViews)
                {
                    foreach (var uView1 in views)
                    {
                        if (Views.Any(v => v.Id == uView1.ViewId))
                        {
                            uView1.ZoomAndCenterRectangle(point3D[0], point3D[1]);
                        }
                    }

                    DTL.ifViews = true;
                }
                else if(flag && DTL.ifViews)
                {
                    foreach (var uView1 in views)
                    {
                        if (Views.Any(v => v.Id == uView1.ViewId))
                        {
                            uView1.ZoomAndCenterRectangle(point3D[0], point3D[1]);
                        }
                    }

                    // If the source view is no longer open this yields null, and the resulting
                    // exception is swallowed below.
                    uView = uiDoc.GetOpenUIViews().FirstOrDefault(v => v.ViewId == view.Id);

                    try
                    {
                        uView.ZoomAndCenterRectangle(point3D[0], point3D[1]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
