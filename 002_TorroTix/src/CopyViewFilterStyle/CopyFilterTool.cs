/*
 * Static helpers that mirror Revit's project browser organisation in a WinForms tree of views and
 * filters, read the checked selections back, and fill the filter list view. GetOrganizationId and
 * GetNodesPath turn a view's browser folder parameters into a list of folder names plus a joined
 * path string. The Add… and GetTreeNode methods walk the tree one level per name, removing the
 * first entry of the caller's pathList at each step, so those lists are consumed.
 * GetSeleViewAndFilter returns a map from checked view names to their checked filters.
 * SetSeleFilter and DeleDocumentSeleFilter edit each ViewFamilyTypeInfo.FilterDic in place.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace CopyViewFilterStyle
{
    public class CopyFilterTool
    {
        /// <summary>
        /// 获取视图的所有与浏览器组织格式设置（BrowserOrganization）
        /// </summary>
        /// <param name="doc">项目文档</param>
        /// <param name="viewId">视图Id</param>
        public static List<ElementId> GetOrganizationId(Document doc, ElementId viewId)
        {
            // Returns the ids of the parameters the current browser organisation groups views by,
            // in folder order; GetNodesPath resolves each id against a view.
            List<ElementId> ids = new List<ElementId>();
            //获取视图的浏览器组织
            BrowserOrganization bo = BrowserOrganization.GetCurrentBrowserOrganizationForViews(doc);
            List<FolderItemInfo> folderItems = bo.GetFolderItems(viewId).ToList();
            folderItems.ForEach(i => ids.Add(i.ElementId));
            return ids;
        }
        /// <summary>
        /// 获取视图所属节点路径
        /// </summary>
        /// <param name="organIdList">所有视图的节点Id</param>
        /// <param name="view">视图</param>
        /// <returns>节点路径</returns>
        public static List<string> GetNodesPath(List<ElementId> organIdList, View view, ref string nodePath)
        {
            List<string> pathStrings = new List<string>();
            // nodePath is rebuilt from scratch as each name followed by Lan.Instance.GetPath, so
            // it always ends with that separator when non-empty. For names "A" and "B" with
            // separator s, the result is "AsBs".
            nodePath = "";

            //遍历分组
            for (int i = 0; i < organIdList.Count; i++)
            {
                string name = "";
                ElementId id = organIdList[i];
                // Only negative ids are treated as built-in parameters and looked up on the view.
                // Any other id leaves name empty and adds no level, so the returned list can be
                // shorter than organIdList.
                if (id.IntegerValue < 0)
                {
                    BuiltInParameter bip = (BuiltInParameter)id.IntegerValue;
                    Parameter p = view.get_Parameter(bip);
                    if (p != null && p.HasValue)
                    {
                        // The formatted value string is tried first. The raw string value is the
                        // fallback when formatting yields nothing.
                        name = p.AsValueString();
                        if (string.IsNullOrEmpty(name))
                            name = p.AsString();
                    }
                }
                // A grouping parameter with no value on this view is skipped rather than kept as
                // an empty level. Such a view lands in a shallower folder.
                if (!string.IsNullOrEmpty(name))
                {
                    pathStrings.Add(name);
                    nodePath += name + Lan.Instance.GetPath;
                }
            }
            return pathStrings;
        }

        /// <summary>
        /// 获取视图所选择的视图名称与过滤器名称,已视图名称为key
        /// </summary>
        /// <param name="treeView1">视图树形列表</param>
        /// <returns>返回所选视图名称与过滤器名称</returns>
        public static Dictionary<string, List<string>> GetSeleViewAndFilter(TreeView treeView1)
        {
            Dictionary<string, List<string>> pathDic = new Dictionary<string, List<string>>();
            foreach (TreeNode node in treeView1.Nodes)
            {
                // Nodes in treeView1.Nodes are roots and have no parent, so every root is
                // searched; the name checks only add to that.
                bool is_1 = node.Parent == null;
                bool is_2 = node.Text.ToUpper().Contains("CUSTOM");
                bool is_3 = node.Text.ToUpper().Contains("自定义");
                if (is_1 || is_2 || is_3)
                {
                    // All roots write into the same dictionary, so views found under different
                    // roots are merged into one result.
                    GetNode(node, ref pathDic);
                }
            }

            return pathDic;
        }
        /// <summary>
        /// 获取此节点及子节点下所有选择的视图名称与过滤器名称
        /// </summary>
        /// <param name="node">视图树形列表节点</param>
        /// <param name="pathDic">视图名称为key的字典</param>
        public static void GetNode(TreeNode node, ref Dictionary<string, List<string>> pathDic)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                // A checked node whose children are all leaves (filter nodes) is taken as a view
                // entry. A node that has deeper children, or an unchecked one with children, is
                // descended into instead.
                if (childNode.Nodes.Cast<TreeNode>().Any(n => n.Nodes.Count > 0) || (!childNode.Checked && childNode.Nodes.Count > 0))
                {
                    // Recursion carries on until it reaches a node whose children are all filter
                    // leaves.
                    GetNode(childNode, ref pathDic);
                }
                else
                {
                    // An unchecked node with no children is ignored. A checked node with no
                    // children still adds its name, with an empty filter list.
                    if (childNode.Checked)
                    {
                        // The view name alone is the key, so two checked views with the same text
                        // in different branches are merged, and their filter names are appended
                        // into one list.
                        string viewName = childNode.Text;
                        //获得视图中所有选中的过滤器
                        List<string> viewFilterName = new List<string>();
                        foreach (TreeNode filterViewNode in childNode.Nodes)
                        {
                            if (filterViewNode.Checked)
                            {
                                viewFilterName.Add(filterViewNode.Text);
                            }
                        }
                        //添加到视图字典中
                        if (pathDic.ContainsKey(viewName))
                            pathDic[viewName].AddRange(viewFilterName);
                        else
                            pathDic.Add(viewName, viewFilterName);
                    }
                }
            }
        }
        /// <summary>
        /// 添加视图树形列表
        /// </summary>
        /// <param name="parNode">添加的父节点</param>
        /// <param name="node">添加的节点</param>
        /// <param name="pathList">节点路径的所有节点</param>
        /// <param name="nodePath">节点路径</param>
        public static void AddTreeNodePath(TreeNode parNode, TreeNode node, List<string> pathList, string nodePath)
        {
            bool is_1 = pathList != null && pathList.Count > 0;
            // Descent by path happens only when the path contains the discipline grouping name in
            // either language and is not the custom folder; otherwise the node is attached here.
            bool is_2 = nodePath.Contains("专业") || nodePath.ToUpper().Contains("DISCIPLINE");
            bool is_3 = nodePath.Contains("Custom" + Lan.Instance.GetPath); //在中国语言，代表非预置视图；在外语下，代表自定义视图

            if (is_2 && !is_3 && is_1)
            {
                foreach (TreeNode item in parNode.Nodes)
                {
                    if (item.Text == pathList[0])
                    {
                        // This removes the first entry of the caller's list, so pathList is
                        // consumed by the call. If no child text matches pathList[0], the loop
                        // ends and node is not added anywhere.
                        pathList.RemoveAt(0);
                        AddTreeNodePath(item, node, pathList, nodePath);
                        break;
                    }
                }
            }
            else
            {
                // This is reached when the path is empty or the grouping does not call for
                // descent, so node becomes a direct child of parNode.
                parNode.Nodes.Add(node);
            }
        }


        /// <summary>
        /// 添加视图树状列表中的视图过滤器节点
        /// </summary>
        /// <param name="parNode">添加的父节点</param>
        /// <param name="node">添加的节点</param>
        /// <param name="pathList">节点路径的所有节点(视图浏览器上的树形结构节点)</param>
        /// <param name="nodePath">节点路径(视图浏览器上的树形结构节点)</param>
        public static void AddTreeNodeFilterPath(Dictionary<string, List<ViewFamilyTypeInfo>> viewFamilyTypeDic, TreeNode parNode
            , TreeNode node, List<string> pathList, string nodePath)
        {
            bool is_1 = pathList != null && pathList.Count > 0;
            bool is_2 = nodePath.Contains("专业") || nodePath.ToUpper().Contains("DISCIPLINE");
            bool is_3 = nodePath.Contains("Custom" + Lan.Instance.GetPath);//在中国语言，代表非预置视图；在外语下，代表自定义视图

            // Same descent rule as AddTreeNodePath. The difference is that at the target level
            // node is filled with view and filter children before it is attached.
            if (is_2 && !is_3 && is_1)
            {
                foreach (TreeNode item in parNode.Nodes)
                {
                    if (item.Text == pathList[0])
                    {
                        pathList.RemoveAt(0);
                        AddTreeNodeFilterPath(viewFamilyTypeDic, item, node, pathList, nodePath);
                        break;
                    }
                }
            }
            else
            {
                //如果是视图节点添加此节点下的视图和过滤器
                List<string> viewNames = AddTreeNodeFilter(viewFamilyTypeDic, nodePath);
                // Each view name found for nodePath becomes a child node.
                for (int i = 0; i < viewNames.Count; i++)
                {
                    TreeNode viewNode = new TreeNode(viewNames[i]);
                    // Every type's list is scanned for entries with this view name. If views of
                    // different types share a name, all their filters end up under one node.
                    foreach (List<ViewFamilyTypeInfo> infoList in viewFamilyTypeDic.Values)
                    {
                        foreach (var item in infoList)
                        {
                            if (item.ViewName != viewNames[i])
                                continue;
                            foreach (var it in item.FilterDic.Keys)
                            {
                                // The filter nodes take the FilterDic key as their text, which is
                                // the filter name followed by the classification label that the
                                // command appends.
                                viewNode.Nodes.Add(it);
                            }
                        }
                    }
                    node.Nodes.Add(viewNode);
                }
                // parNode gets node only after all its view children are built.
                parNode.Nodes.Add(node);
            }
        }


        /// <summary>
        /// 获取节点路径底下视图
        /// </summary>
        /// <param name="nodePath">节点路径</param>
        /// <returns></returns>
        private static List<string> AddTreeNodeFilter(Dictionary<string, List<ViewFamilyTypeInfo>> viewFamilyTypeDic, string nodePath)
        {
            List<string> viewNames = new List<string>();
            foreach (string key in viewFamilyTypeDic.Keys)
            {
                List<ViewFamilyTypeInfo> vftInfo = viewFamilyTypeDic[key];
                foreach (var item in vftInfo)
                {
                    // A view matches when its stored path equals nodePath exactly. The second test
                    // handles an empty nodePath: it also collects views with no path at all, e.g.
                    // NodePath null or "".
                    bool is_1 = item.NodePath == nodePath;
                    bool is_2 = 0 == nodePath.Length;//自定义节点
                    bool is_3 = string.IsNullOrEmpty(item.NodePath); //视图不属于任何节点

                    if (is_1 || (is_2 && is_3))
                    {
                        viewNames.Add(item.ViewName);
                    }
                }
            }
            return viewNames;
        }

        /// <summary>
        /// 获取树节点的节点
        /// </summary>
        /// <param name="doc">项目文档</param>
        /// <param name="treeView">视图树状图列表</param>
        /// <returns>树结构节点</returns>
        public static TreeNode GetStartTreeNode(Document doc, TreeView treeView)
        {
            //获取项目中所有的树结构ElementId
            List<ElementId> organIdList = CopyFilterTool.GetOrganizationId(doc, doc.ActiveView.Id);
            string nodepath = "";

            //获取树节点路径
            List<string> pathList = CopyFilterTool.GetNodesPath(
                organIdList, doc.ActiveView, ref nodepath);

            TreeNode startNode;
            // When the active view sits more than one folder deep, the first root with non-empty
            // text is used. FirstOrDefault gives null if there is no such root.
            if (pathList.Count > 1)
            {
                //以路径的第一个节点展开实际树形节点，去掉显示所有（All）节点
                TreeNode modelNode = treeView.Nodes.Cast<TreeNode>().ToList().FirstOrDefault(n => n.Text != "");
                startNode = modelNode;
            }
            else
            {
                // With one level or none, the second root is chosen only when the tree has exactly
                // two roots and the second is the custom folder. Otherwise the first root is used,
                // or null for an empty tree.
                bool is_1 = treeView.Nodes.Cast<TreeNode>().ToList().Count == 2;
                bool is_2 = is_1 && treeView.Nodes[1].Text.Contains("Custom");
                bool is_3 = is_1 && treeView.Nodes[1].Text.Contains("自定义");

                if (is_1 && (is_2 || is_3))
                    startNode = treeView.Nodes[1];
                else
                    startNode = treeView.Nodes.Count > 0 ? treeView.Nodes[0] : null;
            }

            return startNode;
        }

        /// <summary>
        /// 获取单个视图列表树形节点路径
        /// </summary>
        /// <param name="node">当前视图树形节点</param>
        /// <param name="pathList">节点路径</param>
        /// <param name="returnNode"></param>
        public static void GetTreeNode(TreeNode node, List<string> pathList, ref TreeNode returnNode)
        {
            // Each level follows pathList[0], but a child named as the custom folder is also
            // entered whether or not it matches. The first name is removed either way.
            if (pathList != null && pathList.Count > 0)
            {
                foreach (TreeNode item in node.Nodes)
                {
                    bool is_1 = item.Text == pathList[0];
                    bool is_2 = item.Text == "Custom" + Lan.Instance.GetPath;
                    bool is_3 = item.Text == "非预置视图" + Lan.Instance.GetPath || is_2;
                    if (is_1 || is_3)
                    {
                        pathList.RemoveAt(0);
                        GetTreeNode(item, pathList, ref returnNode);
                        break;
                    }
                }
            }
            else
            {
                // Once the path is used up, returnNode becomes the custom folder child at this
                // level. If there is none, or if an earlier level found no match, returnNode keeps
                // the value the caller passed in.
                foreach (TreeNode item in node.Nodes)
                {
                    bool is_1 = item.Text == "Custom" + Lan.Instance.GetPath;
                    bool is_2 = item.Text == "非预置视图" + Lan.Instance.GetPath || is_1;

                    if (is_2)
                    {
                        returnNode = item;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 设置视图过滤器
        /// </summary>
        /// <param name="doc">当前文档</param>
        /// <param name="viewBrirodorFilters">视图中的过滤器</param>
        /// <param name="Form">窗口</param>
        /// <param name="listView1">视图列表</param>
        public static void SetListView(Document doc, LanguageType languageType, 
            List<BrirodorFilter> viewBrirodorFilters, 
            CopyViewFilter Form, ListView listView1)
        {
            // For each filter, BoolSetFilter either finds an existing row with the filter's name
            // or adds a new row built from the current values. Only rows that already existed are
            // refreshed below.
            foreach (BrirodorFilter item in viewBrirodorFilters)
            {
                bool tsTrue = BoolSetFilter(languageType, listView1, item);

                if (tsTrue)
                {
                    foreach (ListViewItem items in listView1.Items)
                    {
                        if (items.Text == item.GetFilter.Name)
                        {
                            // Sub-item layout from BoolSetFilter: 0 name, 1 on/off, 2
                            // transparency, 3–5 and 7 colour names, 6 background pattern name, 8
                            // foreground pattern name. Sub-items 5, 6 and 7 also carry the line,
                            // background and foreground colours as BackColor.
                            items.SubItems[1].Text = item.IsShow ? "开" : "关";
                            items.SubItems[2].Text = "" + item.Transparency;
                            items.SubItems[5].BackColor = System.Drawing.Color.FromArgb(item.Color.Red, item.Color.Green, item.Color.Blue);
                            items.SubItems[6].BackColor = System.Drawing.Color.FromArgb(item.BackColor.Red, item.BackColor.Green, item.BackColor.Blue);
                            items.SubItems[7].BackColor = System.Drawing.Color.FromArgb(item.ForeColor.Red, item.ForeColor.Green, item.ForeColor.Blue);
                            items.SubItems[6].Text = item.BackPattrnName;
                            items.SubItems[8].Text = item.ForePattrnName;
                            // Sets the row's text colour from IsShow, as it is for new rows.
                            SetListViewItemColor(items, item.IsShow);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 列表中已存在此过滤器时返回true，否则添加此过滤器
        /// </summary>
        private static bool BoolSetFilter(LanguageType languageType, ListView listView1, BrirodorFilter brirodorF)
        {
            // Rows are matched on the filter element's name only, so two filters with the same
            // name share one row.
            bool tsTrue = false;
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.Text == brirodorF.GetFilter.Name)
                {
                    tsTrue = true;
                    break;
                }
            }
            if (!tsTrue)
            {
                // The nine strings fill sub-items 0–8 in the order described in SetListView. The
                // colour columns hold ToKnownColor text for colours built from the Revit RGB
                // values.
                string[] filterValue = new string[] { brirodorF.GetFilter.Name
                    , brirodorF.IsShow ? "开" : "关" ,"" + brirodorF.Transparency,
                    System.Drawing.Color.FromArgb(brirodorF.Color.Red,brirodorF.Color.Green
                    ,brirodorF.Color.Blue).ToKnownColor().ToString(),
                    System.Drawing.Color.FromArgb(brirodorF.BackColor.Red,brirodorF.BackColor.Green
                    ,brirodorF.BackColor.Blue).ToKnownColor().ToString(),
                    System.Drawing.Color.FromArgb(brirodorF.ForeColor.Red,brirodorF.ForeColor.Green
                    ,brirodorF.ForeColor.Blue).ToKnownColor().ToString()

                    ,brirodorF.BackPattrnName,
                    System.Drawing.Color.FromArgb(brirodorF.ForeColor.Red,brirodorF.ForeColor.Green
                    ,brirodorF.ForeColor.Blue).ToKnownColor().ToString(),brirodorF.ForePattrnName };

                ListViewItem item = new ListViewItem(filterValue);

                item.SubItems[5].BackColor = System.Drawing.Color.FromArgb(brirodorF.Color.Red, brirodorF.Color.Green, brirodorF.Color.Blue);
                item.SubItems[6].BackColor = System.Drawing.Color.FromArgb(brirodorF.BackColor.Red, brirodorF.BackColor.Green, brirodorF.BackColor.Blue);
                item.SubItems[7].BackColor = System.Drawing.Color.FromArgb(brirodorF.ForeColor.Red, brirodorF.ForeColor.Green, brirodorF.ForeColor.Blue);

                // Hidden filters show in blue and shown filters in black.
                SetListViewItemColor(item, brirodorF.IsShow);

                listView1.Items.Add(item);
            }
            // true means the row already existed before this call; false means it was just added.
            return tsTrue;
        }
        /// <summary>
        /// 将所选择的过滤器的信息复制到所选择的视图中的过滤器上
        /// </summary>
        /// <param name="viewFamilyTypeInfoList">所选择的视图</param>
        /// <param name="treeView">视图树状图列表</param>
        /// <param name="newBrirodorF">复制的过滤器</param>
        /// <param name="delFilterName">需要删除的过滤器集合</param>
        public static void SetSeleFilter(List<ViewFamilyTypeInfo> viewFamilyTypeInfoList
            , TreeView treeView, BrirodorFilter newBrirodorF, string delFilterName)
        {
            //获取所选择的视图
            Dictionary<string, List<string>> seleDic = GetSeleViewAndFilter(treeView);
            for (int i = 0; i < viewFamilyTypeInfoList.Count; i++)
            {
                ViewFamilyTypeInfo info = viewFamilyTypeInfoList[i];
                //判断此视图是否被选中
                if (!seleDic.ContainsKey(info.ViewName))
                {
                    continue;
                }
                foreach (string key in info.FilterDic.Keys.ToList())
                {
                    // Entries are matched by the filter element's name rather than by dictionary
                    // key, against either the name being replaced or the copied filter's own name.
                    bool is_1 = info.FilterDic[key].GetFilter.Name == delFilterName;
                    bool is_2 = info.FilterDic[key].GetFilter.Name == newBrirodorF.GetFilter.Name;
                    // Every matching entry in every selected view gets the same BrirodorFilter
                    // instance. Editing it later changes all of them.
                    if (is_1 || is_2)
                        info.FilterDic[key] = newBrirodorF;
                }
            }
        }
        /// <summary>
        /// 删除此文档中所选指定的过滤器中
        /// </summary>
        /// <param name="viewTypeDic">过滤器所在的视图</param>
        /// <param name="filterName">过滤器名称</param>
        public static void DeleDocumentSeleFilter(Dictionary<string, List<ViewFamilyTypeInfo>> viewTypeDic
            , string filterName)
        {
            // The lookup is by dictionary key, and the command builds keys as filter name plus
            // spaces plus classification label. filterName must therefore be given in that key
            // form to remove anything.
            foreach (string key in viewTypeDic.Keys)
            {
                List<ViewFamilyTypeInfo> vftInfoList = viewTypeDic[key];
                for (int i = 0; i < vftInfoList.Count; i++)
                {
                    Dictionary<string, BrirodorFilter> filterDic = vftInfoList[i].FilterDic;
                    if (filterDic.ContainsKey(filterName))
                        filterDic.Remove(filterName);
                }

            }
        }
        /// <summary>
        /// 设置视图过滤器颜色
        /// </summary>
        /// <param name="item">视图列表子项</param>
        /// <param name="tsTrue">过滤器是否显示</param>
        private static void SetListViewItemColor(ListViewItem item, bool tsTrue)
        {
            // false, meaning the filter is hidden, gives blue text; true gives black.
            if (tsTrue == false)
            {
                item.ForeColor = System.Drawing.Color.Blue;
            }
            else
            {
                item.ForeColor = System.Drawing.Color.Black;
            }
        }
    }
}
