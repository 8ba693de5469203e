/*
 * Gives an external command one object that holds its Revit context and shared helpers. The
 * constructor captures the UI application, the application, the active UI document with its
 * document and view, the main window handle and a new ExternalEventExecute. InitializePost then
 * hooks DocumentChanged and Idling and forwards both to caller callbacks, and UnloadPost unhooks
 * the same handlers, so the two are meant to be called in pairs. While idling, a stored
 * ActionExecute makes the idle handler raise the external event, which is how queued work gets run
 * by Revit. The public isCancel flag stops both handlers, and every method reports exceptions to
 * Common.CatchAction instead of throwing, returning null where it has a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace EllaTor
{
    /// <summary>
    /// 命令中使用的数据类，包含数据文档，界面文档
    /// </summary>
    public class CmdData
    {
        // 框选创建线条的模型曲线的Id集合
        public List<ElementId> modelCurveIds;

        /// <summary>
        /// 取消执行的标识
        /// 默认false，执行时候，调整成true
        /// 在事件的执行时，通过这个判断来取消执行过程
        /// 可以在页面关闭时候进行判断
        /// </summary>
        public bool isCancel = false;

        /// <summary>
        /// 文档变化时的回调
        /// </summary>
        private Action<object, DocumentChangedEventArgs> app_DocumentChanged;

        /// <summary>
        /// 界面空闲时的回调
        /// </summary>
        private Action<object, IdlingEventArgs> uiApp_Idling;

        /// <summary>
        /// revit 系部事件 UiApp
        /// </summary>
        public UIApplication UiApp { get; }

        public Application App { get; }

        /// <summary>
        /// Fixed to the UI document that was active when the command started, as are Doc and acView
        /// below; the idle handler instead reads UiApp.ActiveUIDocument again on each call.
        /// </summary>
        public UIDocument UIDoc { get; }

        public Document Doc { get; }

        /// <summary>
        /// 命令事件执行器
        /// </summary>
        public ExternalEventExecute ExternalEvent { get; }

        /// <summary>
        /// revit中窗体中句柄
        /// </summary>
        public IntPtr WindowHandle { get; }

        /// <summary>
        /// 当前执行时View
        /// </summary>
        public View acView { get; }

        /// <summary>
        /// 外部命令中的数据类构造
        /// </summary>
        /// <param name="commandData">外部命令类的信息</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CmdData(ExternalCommandData commandData)
        {
            // The assignments run in order, so if one throws, for example when ActiveUIDocument
            // yields null, every property after it keeps its default null and ExternalEvent is
            // never created; the exception is only reported.
            try
            {
                UiApp = commandData.Application;
                App = UiApp.Application;
                UIDoc = UiApp.ActiveUIDocument;
                Doc = UIDoc.Document;
                acView = UIDoc.ActiveView;
                WindowHandle = UiApp.MainWindowHandle;
                ExternalEvent = new ExternalEventExecute();
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
        }

        /// <summary>
        /// 外部命令运行之后初始化，注册文档变化和界面空闲事件
        /// </summary>
        /// <param name="app_DocumentChange">文档变化时的回调</param>
        /// <param name="uiApp_Idling">界面空闲时的回调</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitializePost(Action<object, DocumentChangedEventArgs> app_DocumentChange, Action<object, IdlingEventArgs> uiApp_Idling)
        {
            try
            {
                // Callbacks are stored before subscribing so the first event already sees them. A
                // second call replaces the callbacks but adds the handlers again, so each event
                // then runs them twice until UnloadPost has also been called twice.
                this.app_DocumentChanged = app_DocumentChange;
                this.uiApp_Idling = uiApp_Idling;
                App.DocumentChanged += App_DocumentChanged;
                UiApp.Idling += UiApp_Idling;
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
        }

        /// <summary>
        /// 界面Idling，通知ExternalEvent执行
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UiApp_Idling(object sender, IdlingEventArgs e)
        {
            try
            {
                // When cancelled the whole handler is skipped, including the event raise, the
                // caller's callback and the view closing.
                if (isCancel)// 如果是取消进程，直接返回
                    return;

                // Raising only queues the event; Revit later calls ExternalEventExecute.Execute,
                // which runs ActionExecute and resets it to null, and until then every idle call
                // raises again.
                if (ExternalEvent.ActionExecute != null)
                    ExternalEvent.ExternalEvent.Raise();

                // The caller's idle callback runs on every idle call, after the raise and whether
                // or not an action was stored.
                uiApp_Idling?.Invoke(sender, e);

                // One-shot step driven by the static TaskSample.Switch.IsSwith1 flag: it closes
                // open views and then clears the flag, so it runs once each time the flag is set.
                if (TaskSample.Switch.IsSwith1)
                {
                    var activeDoc = this.UiApp.ActiveUIDocument.Document;
                    var uiView = this.UiApp.ActiveUIDocument.GetOpenUIViews();
                    var con = uiView.Select(m => new { uiView = m, view = activeDoc.GetElement(m.ViewId) })
                        .Where(a => a.view.Name.Equals(activeDoc.ActiveView.Name))
                        .Select(a => a.uiView)
                        .ToArray();

                    var uiViews = this.UiApp.ActiveUIDocument.GetOpenUIViews().ToArray();

                    foreach (var uiv in uiViews)
                    {
                        var v = activeDoc.GetElement(uiv.ViewId);

                        // Views are matched by name, not by id, so any open view whose name equals
                        // the active view's name stays open; the active view's own UI view always
                        // matches itself.
                        if (!v.Name.Equals(activeDoc.ActiveView.Name))
                        {
                            uiv.Close();
                        }
                    }
                    // Cleared only after the loop; if a Close call throws, the flag stays set and
                    // the whole step runs again on the next idle call.
                    TaskSample.Switch.IsSwith1 = false;
                }
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
        }

        /// <summary>
        /// 文档变化事件
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void App_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            try
            {
                if (isCancel)
                    return;

                // The caller's callback sees every change, before and regardless of the id
                // collection below.
                app_DocumentChanged?.Invoke(sender, e);

                //开始创建图元事件
                if (TaskSample.Array.RvtCurve2Rm_bln)
                {
                    // Transactions that add nothing, such as pure edits or deletions, leave
                    // modelCurveIds unchanged.
                    if (e.GetAddedElementIds().Count <= 0)
                        return;
                    // Created lazily, so the list stays null until the first addition while the
                    // flag is on; nothing in this class clears it.
                    if (this.modelCurveIds == null)
                        this.modelCurveIds = new List<ElementId>();

                    // Every added id is kept, whatever its category; two transactions adding 2 and
                    // 3 elements leave 5 ids in the order they arrived.
                    modelCurveIds.AddRange(e.GetAddedElementIds());
                }
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
        }

        /// <summary>
        /// 软件退出时注销事件
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UnloadPost()
        {
            try
            {
                // Removes the same method handlers that InitializePost added; removing a handler
                // that was never added does nothing.
                App.DocumentChanged -= App_DocumentChanged;
                UiApp.Idling -= UiApp_Idling;
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
        }

        /// <summary>
        /// 初始化执行命令
        /// </summary>
        /// <param name="pc"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializePostCommand(PostableCommand pc)
        {
            try
            {
                // Looks up the id of the postable command and asks Revit to run it after the
                // current API call has returned.
                UiApp.Application.PostCommand(RevitCommandId.LookupPostableCommandId(pc));
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
        }

        /// <summary>
        /// 设置类型厚度
        /// </summary>
        /// <param name="botmFloorType">需要修改的类型</param>
        /// <param name="floorThickness">修改的厚度值</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetElementTypeThickness(HostObjAttributes botmFloorType, double floorThickness)
        {
            try
            {
                // Changes to cs take effect only when it is written back with SetCompoundStructure
                // below.
                var cs = botmFloorType.GetCompoundStructure();
                // Every layer whose function is Structure gets the same width, so a type with two
                // structural layers ends with both at floorThickness; all other layers keep their
                // widths.
                foreach (var item in cs.GetLayers())
                {
                    // 修改结构层的厚度
                    if (item.Function == MaterialFunctionAssignment.Structure)
                        cs.SetLayerWidth(item.LayerId, floorThickness);
                }
                // Writing the structure back changes the document, so it needs an open
                // transaction; any exception in these steps is only reported and the type stays as
                // it was.
                botmFloorType.SetCompoundStructure(cs);
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
        }

        /// <summary>
        /// 创建模型线
        /// </summary>
        /// <param name="upperOffsetPoints">模型线的集合</param>
        /// <param name="origin">外围起始参考点</param>
        /// <param name="basisX">移动轴</param>
        /// <param name="basisY">移动轴</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CreateModelLine(List<XYZ> upperOffsetPoints, XYZ origin, XYZ basisX, XYZ basisY)
        {
            try
            {
                //创建模型线
                var lines = new List<Autodesk.Revit.DB.Line>();
                // Joins consecutive points into an open chain: n points give n - 1 lines, and the
                // last point is not joined back to the first. Coincident neighbours make
                // CreateBound throw, and since curves are created only after this loop, none are
                // created then.
                for (int i = 1; i < upperOffsetPoints.Count; i++)
                {
                    XYZ lastPoint = upperOffsetPoints[i - 1];
                    XYZ point = upperOffsetPoints[i];
                    var line = Autodesk.Revit.DB.Line.CreateBound(lastPoint, point);

                    lines.Add(line);
                }

                // One new sketch plane per call, through origin and spanned by basisX and basisY;
                // each line has to lie in it for NewModelCurve to accept it.
                Autodesk.Revit.DB.Plane plane = Autodesk.Revit.DB.Plane.CreateByOriginAndBasis(origin, basisX, basisY);
                SketchPlane sp = SketchPlane.Create(Doc, plane);
                // Curves are created one at a time, so a failure partway leaves the earlier ones
                // in the document.
                foreach (var line in lines)
                    Doc.Create.NewModelCurve(line, sp);
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
        }

        /// <summary>
        /// 创建模型线
        /// </summary>
        /// <param name="lines">模型线的集合</param>
        /// <param name="origin">移动参考点</param>
        /// <param name="basisX">移动轴</param>
        /// <param name="basisY">移动轴</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CreateModelLine(IEnumerable<Autodesk.Revit.DB.Curve> lines, XYZ origin, XYZ basisX, XYZ basisY)
        {
            try
            {
                // Works like the point overload but takes ready curves as given, closed or not,
                // with no joining of its own.
                Autodesk.Revit.DB.Plane plane = Autodesk.Revit.DB.Plane.CreateByOriginAndBasis(origin, basisX, basisY);
                SketchPlane sp = SketchPlane.Create(Doc, plane);

                foreach (Autodesk.Revit.DB.Curve line in lines)
                    Doc.Create.NewModelCurve(line, sp);
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
        }

        /// <summary>
        /// 获取打开的视图
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UIView GetUiView()
        {
            try
            {
                // Finds the open UI view that shows acView, the view active at construction;
                // returns null when that view is no longer open.
                return UIDoc.GetOpenUIViews().ToList().FirstOrDefault(m => m.ViewId == acView.Id);
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取UI页面的窗体
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object GetUiViewWindowRectangle()
        {
            try
            {
                var uiView = GetUiView();
                // A null from GetUiView throws here and ends in a null result.
                var rect = uiView.GetWindowRectangle();
                // The rectangle is returned as an anonymous object, so callers can read Top, Left,
                // Right and Bottom only through dynamic or reflection.
                var ss = new { rect.Top, rect.Left, rect.Right, rect.Bottom };
                return ss;
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取管道系统
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<Autodesk.Revit.DB.Plumbing.PipingSystemType> GetPipingSystemTypes()
        {
            try
            {
                return Doc.GetCollector<Autodesk.Revit.DB.Plumbing.PipingSystemType>();
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取管道系统类型
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<Autodesk.Revit.DB.Plumbing.PipeType> GetPipeTypes()
        {
            try
            {
                return Doc.GetCollector<Autodesk.Revit.DB.Plumbing.PipeType>();
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
                return null;
            }
        }

        /// <summary>
        /// 创建标记
        /// </summary>
        /// <param name="elem">需要标记的元素</param>
        /// <param name="familySymbol">标记的加载族</param>
        /// <param name="isHasLead">Leader标记</param>
        /// <param name="tagMode">标记模式</param>
        /// <param name="tagOrientation">标记角度</param>
        /// <param name="locationPoint">标记的坐标</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IndependentTag CreateIndependentTag(Element elem, FamilySymbol familySymbol, bool isHasLead, TagMode tagMode, TagOrientation tagOrientation, XYZ locationPoint)
        {
            try
            {
                // The tag is placed in acView, the view captured at construction rather than the
                // one active now, and refers to the element as a whole.
                return IndependentTag.Create(Doc, familySymbol.Id, this.acView.Id, new Reference(elem), isHasLead, tagOrientation, locationPoint);
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
                return null;
            }
        }
    }
}
