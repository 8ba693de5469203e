/*
 * Revit command that scans every non-template view that allows graphics overrides. It groups them
 * by view family type name and captures each view's filter overrides as BrirodorFilter objects,
 * along with the view's browser folder path. It then opens the modeless CopyViewFilter form,
 * wiring a CopyFilterData, an ExternalEvent and a CopyViewFilterExecute handler that share the
 * data. Static ViewFilterSetsData values are passed into that data, so a filter set recorded by an
 * earlier run is still available. ViewFamilyTypeInfo is the per-view record the tree and the copy
 * tools work on.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;

namespace CopyViewFilterStyle
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command; any model change must start
    /// its own.
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CopyViewFilterStyle : IExternalCommand
    {
        private Document doc;

        /// <summary>
        /// 不存在的过滤器样式
        /// </summary>
        private List<BrirodorFilter> addFilterList = new List<BrirodorFilter>();

        /// <summary>
        /// 过滤器添加到的界面
        /// </summary>
        private List<ElementId> addFilterViewIdList = new List<ElementId>();
        /// <summary>
        /// Builds all view and filter data, then returns Succeeded while the form stays open; later
        /// edits reach Revit only through the external event.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            //获取项目文档
            doc = uidoc.Document;
            //获取当前视图
            View view = doc.ActiveView;

            //获取视图类型
            //字典以视图类型名称为键命名
            Dictionary<string, List<ViewFamilyTypeInfo>> viewFamilyTypeDic = new Dictionary<string, List<ViewFamilyTypeInfo>>();

            //获取项目中所有的树结构ElementId
            List<ElementId> organIdList = CopyFilterTool.GetOrganizationId(doc, view.Id);
            // The active view's path seeds the form's TreeNodePath and PathList.
            string nodepath = "";
            //设置树节点路径
            List<string> pathList = CopyFilterTool.GetNodesPath(
                organIdList, view, ref nodepath);

            //获取视图类型
            List<Element> viewTypeElements = new FilteredElementCollector(doc)
                                                    .OfClass(typeof(ViewFamilyType))
                                                    .ToList();

            //在doc中查找搜索类别为：视图
            List<View> viewList = new FilteredElementCollector(doc)
                                                    .OfClass(typeof(View))
                                                    .OfCategory(BuiltInCategory.OST_Views)
                                                    .Cast<View>()
                                                    .ToList();

            // The transaction group wraps initialisation, and Assimilate merges anything committed
            // inside it into one undo step.
            using (TransactionGroup transGroup = new TransactionGroup(doc, "初始化"))
            {
                transGroup.Start();

                // The form is created first because its data object is needed for the external
                // event handler further down.
                CopyViewFilter cvf = new CopyViewFilter();

                foreach (Element typeElement in viewTypeElements)
                {
                    ViewFamilyType viewFamilyType = typeElement as ViewFamilyType;
                    if (viewFamilyType == null)
                        continue;
                    string typeName = viewFamilyType.Name;

                    List<ViewFamilyTypeInfo> vftInfolist = new List<ViewFamilyTypeInfo>();

                    //遍历此类型的视图
                    foreach (View ftType in viewList)
                    {
                        // Skipped here: stale objects, templates, views of other types, and views
                        // whose graphics cannot be overridden.
                        if (!ftType.IsValidObject || ftType.IsTemplate
                            || ftType.GetTypeId() != viewFamilyType.Id
                            || !ftType.AreGraphicsOverridesAllowed())
                        {
                            continue;
                        }

                        ViewFamilyTypeInfo newViewTypeInfo = new ViewFamilyTypeInfo();
                        newViewTypeInfo.ViewName = ftType.Name;
                        newViewTypeInfo.ViewId = ftType.Id;
                        foreach (ElementId elementId in ftType.GetFilters())
                        {
                            //获取过滤器
                            Element elem = doc.GetElement(elementId);
                            // Filter ids with no element behind them are skipped.
                            if (elem == null)
                                continue;
                            //将过滤器及样式存储到GlsFilter对象中
                            OverrideGraphicSettings ogs = ftType.GetFilterOverrides(elem.Id);

                            ElementId surfaceBackGroundPatter = ogs.SurfaceBackgroundPatternId;
                            ElementId surfaceForeGroundPatter = ogs.SurfaceForegroundPatternId;
                            int surfaceTransparency = ogs.Transparency;
                            Color col = ogs.ProjectionLineColor;
                            Color backCol = ogs.SurfaceBackgroundPatternColor;
                            Color foreCol = ogs.SurfaceForegroundPatternColor;
                            FillPatternElement surfaceForeGroundPatterns = doc.GetElement(surfaceForeGroundPatter) as FillPatternElement;
                            // An unset pattern id resolves to no FillPatternElement, which leads
                            // to an empty pattern name below.
                            FillPatternElement surfaceBackGroundPatters = doc.GetElement(surfaceBackGroundPatter) as FillPatternElement;
                            bool isShow = ftType.GetFilterVisibility(elem.Id);

                            // The argument order puts the foreground pattern id into both
                            // FillPattrnId and FillForeGroundPattrnId, and the background id into
                            // FillBackGroundPattrnId.
                            BrirodorFilter newFilter =
                                new BrirodorFilter(ftType, elem, isShow, elem.Id, surfaceTransparency
                                , col, backCol, foreCol, surfaceForeGroundPatter, surfaceBackGroundPatter
                                , surfaceForeGroundPatter);
                            newFilter.ForePattrnName = surfaceForeGroundPatterns != null ? surfaceForeGroundPatterns.Name : "";
                            newFilter.BackPattrnName = surfaceBackGroundPatters != null ? surfaceBackGroundPatters.Name : "";
                            // The key is the filter name, four spaces and the classification
                            // label. The tree shows this text, and
                            // CopyFilterTool.DeleDocumentSeleFilter must be given it.
                            newViewTypeInfo.FilterDic.Add(elem.Name + "    " + Lan.Instance.GetClassification, newFilter);
                        }

                        //维护视图树形结构节点路径
                        string viewNodePath = "";
                        // The organisation ids read from the active view are reused to compute
                        // every view's path.
                        List<string> nodePathList =
                            CopyFilterTool.GetNodesPath(organIdList, ftType, ref viewNodePath);

                        newViewTypeInfo.NodePathList = nodePathList;
                        newViewTypeInfo.NodePath = viewNodePath;
                        vftInfolist.Add(newViewTypeInfo);
                    }

                    // Types without a single usable view get no entry in the dictionary.
                    if (vftInfolist.Count == 0)
                        continue;

                    // Separate ViewFamilyType elements can share a name, so their views are merged
                    // under one key.
                    if (viewFamilyTypeDic.ContainsKey(typeName))
                        viewFamilyTypeDic[typeName].AddRange(vftInfolist);
                    else
                        viewFamilyTypeDic.Add(typeName, vftInfolist);
                }

                //添加至复制过滤器主界面
                cvf.Dictionary_ViewType = viewFamilyTypeDic;
                cvf.CurrentView = view;
                cvf.TreeNodePath = nodepath;
                cvf.PathList = pathList;

                //建立树形视图
                cvf.TreeView_Node = CopyFilterTool.GetStartTreeNode(doc, cvf.treeView1);

                // The handler receives cvf.data itself, so whatever the form writes into that
                // object is what Execute reads.
                ExternalEvent externalEvent = ExternalEvent.Create(new CopyViewFilterExecute(cvf.data));
                //数据源对象配置
                cvf.data.externalEvent = externalEvent;
                cvf.data.doc = doc;
                cvf.data.CurrentView = view;
                // These are the static ViewFilterSetsData objects, so a set recorded by an earlier
                // run of the command is still visible here.
                cvf.data.SetViewBrirodorFilters = ViewFilterSetsData.SetBrirodorFilters;
                cvf.data.SetViewTransparencyState = ViewFilterSetsData.SetTransparencyState;
                cvf.data.DeleteViewFilters = ViewFilterSetsData.SetDeleteFilter;
                cvf.data.color = ViewFilterSetsData.SetGraphicSettings;
                cvf.data.ChangeElementId = ViewFilterSetsData.SetElementId;
                cvf.data.cvf = cvf;

                transGroup.Assimilate();
                // Show is modeless and returns at once, so the command finishes while the form
                // stays open.
                cvf.Show();
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// 设置过滤器显示
        /// </summary>
        /// <param name="view">活动视图</param>
        /// <param name="addBrirodorF">过滤器样式信息</param>
        /// <param name="elem">过滤器</param>
        /// <param name="col"></param>
        /// <param name="backCol"></param>
        /// <param name="foreCol"></param>
        /// <param name="isShow">是否显示</param>
        /// <param name="transpar">透明度</param>
        private void SetFilter(View view, BrirodorFilter addBrirodorF, Element elem
            , Color col, Color backCol, Color foreCol, bool isShow, int transpar)
        {
            //判断过滤器不等于空进行转存
            if (elem != null)
            {
                //过滤器样式
                OverrideGraphicSettings ogs = new OverrideGraphicSettings();
                // Colours come from the parameters, while the pattern ids come from addBrirodorF.
                ogs.SetProjectionLineColor(col);
                ogs.SetSurfaceForegroundPatternColor(foreCol);
                ogs.SetSurfaceBackgroundPatternColor(backCol);

                ogs.SetSurfaceForegroundPatternId(addBrirodorF.FillPattrnId);
                ogs.SetSurfaceBackgroundPatternId(addBrirodorF.FillBackGroundPattrnId);

                ogs.SetSurfaceTransparency(transpar);
                // Runs in its own transaction, which Manual mode requires for the visibility and
                // override changes.
                using (Transaction trans = new Transaction(doc, "Set Filter Element"))
                {
                    trans.Start();
                    //设置隐藏和显示
                    view.SetFilterVisibility(elem.Id, isShow);
                    //设置过滤器样式
                    view.SetFilterOverrides(elem.Id, ogs);
                    trans.Commit();
                }
            }
        }

        private bool Compare(ElementId x, int i)
        {
            // Returns true only when i is the index of the first occurrence of x in
            // addFilterViewIdList. For example, with [a, b, a], Compare(a, 0) is true and
            // Compare(a, 2) is false.
            return addFilterViewIdList.FindIndex(z => z == x) == i;
        }

    }

    //所添加的所有视图类型信息
    public class ViewFamilyTypeInfo
    {

        public List<string> NodePathList { get; set; }

        public string NodePath { get; set; }

        public string ViewName { get; set; }

        public ElementId ViewId { get; set; }

        /// <summary>
        /// Keys are the display names built by the command (filter name plus classification label);
        /// values are the captured filter styles.
        /// </summary>
        public Dictionary<string, BrirodorFilter> FilterDic { get; set; } = new Dictionary<string, BrirodorFilter>();

        /// <summary>
        /// 不作为材质过滤器列出的材质名称
        /// </summary>
        public static List<string> MaterialType = new List<string>();

        /// <summary>
        /// Cache behind ViewFilterId. It is filled from FilterDic on first access and not rebuilt
        /// afterwards, so later FilterDic changes are not reflected unless made through
        /// RemoveFilter.
        /// </summary>
        private List<ElementId> viewFilterId;

        /// <summary>
        /// 视图的过滤器Id
        /// </summary>
        public List<ElementId> ViewFilterId { get => viewFilterId ?? (viewFilterId = FilterDic.Values.Select(f => f.FilterId).ToList()); }

        /// <summary>
        /// 视图及其过滤器的显示名称
        /// </summary>
        public string ViewFilterName { get; set; }

        /// <summary>
        /// 移除该名称的过滤器，视图已无过滤器时返回 true
        /// </summary>
        public bool RemoveFilter(Document doc, string filterName)
        {
            // Reading ViewFilterId builds the cache from FilterDic if it is still empty. Ids are
            // then dropped when the document element of that id has the given name, and an id with
            // no element is kept.
            ViewFilterId.RemoveAll(id => doc.GetElement(id)?.Name == filterName);
            foreach (string key in FilterDic.Keys.Where(k => FilterDic[k].GetFilter.Name == filterName).ToList())
                FilterDic.Remove(key);
            // FilterDic entries are removed by the filter element's name rather than by key, so
            // the return value reflects what is left in FilterDic only.
            return FilterDic.Count == 0;
        }

    }
}
