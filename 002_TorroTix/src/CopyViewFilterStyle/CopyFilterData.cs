/*
 * Shared state between the filter-copy form and the external event handler: the document, the
 * active view, the filter sets taken from the static ViewFilterSetsData, and the pending request
 * kind. The command fills it and hands the same instance to CopyViewFilterExecute. The form then
 * calls DoExternalEvent, and the handler reads DoExecute when Revit runs it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace CopyViewFilterStyle
{
    public class CopyFilterData
    {
        /// <summary>
        /// Assigned by the command after ExternalEvent.Create. DoExternalEvent calls Raise on it,
        /// so it must be set before the form raises any request.
        /// </summary>
        public ExternalEvent externalEvent;

        public View CurrentView { get; set; }

        public Document doc { get; set; }

        public Document Document { get => doc; }

        /// <summary>
        /// 批量删除界面中勾选的序号
        /// </summary>
        public List<int> FilterChecked { get; set; } = new List<int>();

        public Dictionary<string, List<ViewFamilyTypeInfo>> ViewFamilyTypeDic { get; set; }

        /// <summary>
        /// 视图及其过滤器（材质）名称
        /// </summary>
        public Dictionary<View, List<string>> ViewFilterDic { get; set; }

        //修改过滤器样式的执行
        private ExecuteTransaction setExecute;

        /// <summary>
        /// Read-only outside this class; DoExternalEvent is the only thing that changes it.
        /// </summary>
        public ExecuteTransaction DoExecute { get => setExecute; }
        /// <summary>
        /// 所设置的过滤器样式
        /// </summary>
        public List<BrirodorFilter> SetViewBrirodorFilters { get; set; }
        /// <summary>
        /// 所设置为过滤器的透明度
        /// </summary>
        public Dictionary<ElementId, int> SetViewTransparencyState { get; set; }
        /// <summary>
        /// 所设置的过滤器的是否显示
        /// </summary>
        public Dictionary<ElementId, bool> DeleteViewFilters { get; set; }
        /// <summary>
        /// 所设置的颜色
        /// </summary>
        public Color color { get; set; }

        /// <summary>
        /// 获取修改参数的元素,至少为一个值
        /// </summary>
        public List<ElementId> ChangeElementId { get; set; }
        public CopyViewFilter cvf { get; set; }

        /// <summary>
        /// 当前活动视图
        /// </summary>
        public string CurrentViewName
        {
            get
            {
                // Throws if CurrentView has not been assigned yet; the command sets it before
                // showing the form.
                return CurrentView.Name;
            }
        }

        public Dictionary<string, ListViewItem> listView{ get; set; }

        /// <summary>
        /// 执行事件
        /// </summary>
        /// <param name="executeTransaction">设置的执行方式</param>
        public void DoExternalEvent(ExecuteTransaction executeTransaction)
        {
            // Raise only queues the request, and Revit calls the handler's Execute later on its
            // API thread. Because of that, the request kind assigned on the next line is already
            // in place when the handler reads DoExecute.
            this.externalEvent.Raise();
            setExecute = executeTransaction;
        }
    }
}
