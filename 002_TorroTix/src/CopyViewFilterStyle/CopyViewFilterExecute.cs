/*
 * Handles the form's external event requests on Revit's API thread. When the pending request is
 * CopyViewFilterSet, it opens one transaction on the current view's document. If the static
 * ViewFilterSetsData list is still empty, it records the current view's filter sets from
 * CopyFilterData. Otherwise it applies every recorded filter style to the current view. The first
 * successful request therefore captures a set that later requests paste.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CopyViewFilterStyle
{
    /// <summary>
    /// 执行Execute事件
    /// </summary>
    public class CopyViewFilterExecute : IExternalEventHandler
    {
        private CopyFilterData data;
        private Document doc;
        private UIDocument uidoc;

        /// <summary>
        /// 执行类对象
        /// </summary>
        /// <param name="_data">数据源</param>
        public CopyViewFilterExecute(CopyFilterData _data)
        {
            data = _data;
        }


        /// <summary>
        /// 执行事件
        /// </summary>
        /// <param name="app">UI应用程序</param>
        public void Execute(UIApplication app)
        {
            // These fields are refreshed on each call, but the transaction below uses
            // data.CurrentView.Document instead.
            uidoc = app.ActiveUIDocument;
            doc = uidoc.Document;
            // Any other request kind leaves the document untouched.
            if (this.data.DoExecute == ExecuteTransaction.CopyViewFilterSet)
            {
                using (Transaction setTransaction = new Transaction(data.CurrentView.Document, "设置"))
                {
                    setTransaction.Start();

                    View view = data.CurrentView;
                    //将选择的视图中过滤器进行覆盖
                    if (0 == ViewFilterSetsData.SetBrirodorFilters.Count)
                    {
                        //记录视图名称
                        ViewFilterSetsData.SetView = view.Name;

                        // This stores the list references from data, not copies. If
                        // data.SetViewBrirodorFilters is empty, the next request takes this
                        // recording branch again.
                        ViewFilterSetsData.SetBrirodorFilters = data.SetViewBrirodorFilters;
                        //设置透明度
                        ViewFilterSetsData.SetTransparencyState = data.SetViewTransparencyState;
                        //设置颜色
                        ViewFilterSetsData.SetGraphicSettings = data.color;
                        //是否显示过滤器
                        ViewFilterSetsData.SetDeleteFilter = data.DeleteViewFilters;
                    }
                    else
                    {
                        //设置视图中过滤器样式
                        foreach (BrirodorFilter brirodorF in ViewFilterSetsData.SetBrirodorFilters)
                        {
                            // Entries without a filter element are skipped, so no override is
                            // written for them.
                            if (brirodorF.GetFilter == null)
                                continue;

                            //过滤器样式
                            OverrideGraphicSettings ogs = new OverrideGraphicSettings();
                            ogs.SetProjectionLineColor(brirodorF.Color);
                            ogs.SetSurfaceForegroundPatternColor(brirodorF.ForeColor);
                            ogs.SetSurfaceBackgroundPatternColor(brirodorF.BackColor);
                            ogs.SetSurfaceForegroundPatternId(brirodorF.FillPattrnId);
                            ogs.SetSurfaceBackgroundPatternId(brirodorF.FillBackGroundPattrnId);
                            ogs.SetSurfaceTransparency(brirodorF.Transparency);

                            // The filter is added to the view first, because the visibility and
                            // override calls that follow act on a filter already present on the
                            // view.
                            if (!view.IsFilterApplied(brirodorF.FilterId))
                                view.AddFilter(brirodorF.FilterId);
                            //设置隐藏和显示
                            view.SetFilterVisibility(brirodorF.FilterId, brirodorF.IsShow);
                            //设置过滤器样式
                            view.SetFilterOverrides(brirodorF.FilterId, ogs);
                        }
                    }

                    // The recording branch commits too, even though it changes nothing in the
                    // model.
                    setTransaction.Commit();
                }
            }

        }
        /// <summary>
        /// 获取名称
        /// </summary>
        /// <returns>返回名称</returns>
        public string GetName()
        {
            // Name Revit reports for this external event handler.
            return "Copy View Filter Set";
        }
    }
}
