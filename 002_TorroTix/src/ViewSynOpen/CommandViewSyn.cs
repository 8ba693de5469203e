/*
 * Keeps the zoom of other open plan and 3D views matched to the active view. Execute runs one
 * synchronization, sets ExecuteStatus.flag, and subscribes OnIdling so Synchronize repeats
 * whenever Revit is idle. It then shows a small window, and closing that window calls Stop, which
 * clears the flag and unsubscribes. ExecuteStatus holds the shared state: the flag, the points per
 * view, the synchronized views and the window.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using BRIRODORRevit.ViewUi;
using System;
using System.Collections.Generic;
using System.Linq;
using ViewSynOpen;

namespace NorviRenForOthers.ViewMod
{
    /// <summary>
    /// 平面与三维视图缩放同步：以当前视图的缩放范围缩放其它打开的平面/三维视图，空闲时持续同步，直到关闭窗口
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandViewSyn : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiapp = commandData.Application;
            // The flag keeps a second run from subscribing the Idling handler again while a
            // session is active.
            if (ExecuteStatus.flag)
            {
                TaskDialog.Show("提示", "视图同步已开启");
                return Result.Succeeded;
            }
            // Only a plan or 3D view can start a session, and Synchronize repeats this check on
            // every idle call.
            View activeView = uiapp.ActiveUIDocument.Document.ActiveView;
            if (!(activeView is ViewPlan) && !(activeView is View3D))
            {
                TaskDialog.Show("提示", "请在平面视图或三维视图中开启视图同步");
                return Result.Cancelled;
            }
            // Runs once before subscribing, so the views match at once instead of waiting for the
            // next idle.
            Synchronize(uiapp.ActiveUIDocument);
            ExecuteStatus.flag = true;
            uiapp.Idling += OnIdling;
            ExecuteStatus.closeForm = new FormCloseViewSyn(uiapp);
            // Show is modeless, so Execute returns straight away and synchronization carries on in
            // OnIdling.
            ExecuteStatus.closeForm.Show(new WindowsHandler());
            return Result.Succeeded;
        }

        /// <summary>
        /// 记录当前视图的缩放范围，并把其它打开的平面/三维视图缩放到该范围，返回同步的视图数
        /// </summary>
        public static int Synchronize(UIDocument uidoc)
        {
            Document doc = uidoc.Document;
            View activeView = doc.ActiveView;
            if (!(activeView is ViewPlan) && !(activeView is View3D))
                return 0;
            IList<UIView> openViews = uidoc.GetOpenUIViews();
            UIView activeUIView = openViews.FirstOrDefault(v => v.ViewId.Equals(activeView.Id));
            if (activeUIView == null)
                return 0;
            // The dictionary is rebuilt on every call and holds only the active view with an empty
            // point list. The code reads the points stored under that view after Fit, and fewer
            // than two means nothing is synchronized.
            ExecuteStatus.uiviewDic = new Dictionary<UIView, IList<XYZ>>();
            ExecuteStatus.uiviewDic[activeUIView] = new List<XYZ>();
            ZoomFit zoomFit = new ZoomFit();
            zoomFit.Fit(doc, new List<UIView>() { activeUIView });
            IList<XYZ> points = ExecuteStatus.uiviewDic[activeUIView];
            if (points.Count < 2)
                return 0;
            // 最后两点为当前视图的缩放范围
            XYZ corner1 = points[points.Count - 2];
            XYZ corner2 = points[points.Count - 1];
            // The targets are the other open views for which GetKind, given the active view and
            // that view, does not return −1. The list is kept in ExecuteStatus.
            ExecuteStatus.SelectViewList = openViews.Where(v => !v.ViewId.Equals(activeView.Id) && zoomFit.GetKind(activeView, v.ActiveView) != -1).ToList();
            foreach (UIView uiView in ExecuteStatus.SelectViewList)
            {
                // Each target is zoomed and centred on the rectangle spanned by the two corners.
                uiView.ZoomAndCenterRectangle(corner1, corner2);
            }
            return ExecuteStatus.SelectViewList.Count;
        }

        private static void OnIdling(object sender, IdlingEventArgs e)
        {
            // Does nothing when the flag is off, the sender is not a UIApplication, or no document
            // is active.
            UIApplication uiapp = sender as UIApplication;
            if (!ExecuteStatus.flag || uiapp == null || uiapp.ActiveUIDocument == null)
                return;
            Synchronize(uiapp.ActiveUIDocument);
        }

        /// <summary>
        /// 结束同步
        /// </summary>
        public static void Stop(UIApplication uiapp)
        {
            // The flag is cleared first, so if uiapp is null and the handler stays subscribed,
            // OnIdling still returns at once.
            ExecuteStatus.flag = false;
            if (uiapp != null)
                uiapp.Idling -= OnIdling;
            ExecuteStatus.SelectViewList = null;
            ExecuteStatus.closeForm = null;
        }
    }
}
