/*
 * Lets the user check view filters and materials by name and delete them together. Names carry a
 * tag: [过滤器] for a filter, [材质] for a material, and [过滤器/材质] for a name that is both. The
 * constructor rewrites each view's list in viewFilterDic into tagged names, adds one sample view's
 * filters and materials, and fills the checked list in descending order. With radioButton1 set,
 * button2 also edits viewFamilyTypeDic and deletes the elements from the document. In both modes
 * it drops the names from viewFilterDic, writes both dictionaries back to data and removes
 * matching rows from copyForm's list views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using BRIRODOR.CalculationClass;
using CalreRen;
using View = Autodesk.Revit.DB.View;

namespace CopyViewFilterStyle
{
    /// <summary>
    /// Wraps a ParameterFilterElement for display in a list; ToString gives the filter's name, or a
    /// single space when the name is empty.
    /// </summary>
    public class DalbeVo
    {
        /// <summary>
        /// 参数过滤器
        /// </summary>
        public ParameterFilterElement parameterFilterElement { get; set; }
        public DalbeVo(ParameterFilterElement x)
        {
            parameterFilterElement = x;
        }

        public override string ToString()
        {
            if (parameterFilterElement.Name == string.Empty)
            {
                return " ";
            }
            else
            {
                return parameterFilterElement.Name;
            }
        }
    }
    /// <summary>
    /// Summary description for BatchDeleteForm.
    /// </summary>
    public partial class BatchDeleteForm : BRIRODORBaseForm
    {
        /// <summary>
        /// Shared state object: it supplies the document and FilterChecked, and receives the edited
        /// dictionaries at the end of button2.
        /// </summary>
        private CopyFilterData data;
        private CheckedListBox checkedListBox1;
        private Button button1;
        private Button button2;
        private Button button3;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private Button button4;
        /// <summary>
        /// Screen position for the tree forms opened from this form: the location passed in, moved
        /// down 215 pixels.
        /// </summary>
        private System.Drawing.Point p;
        /// <summary>
        /// The first view in the document whose type is not Undefined, ProjectBrowser,
        /// SystemBrowser or Internal. Its filters and materials are added to the list even when no
        /// entry in viewFilterDic holds them.
        /// </summary>
        private View view;
        private List<string> viewFilterNameList;
        /// <summary>
        /// Per key, the view type entries whose ViewFilterId lists button2 edits; the key also
        /// heads each rebuilt display name.
        /// </summary>
        private Dictionary<string, List<ViewFamilyTypeInfo>> viewFamilyTypeDic;
        /// <summary>
        /// Per view, the names shown for it. The constructor replaces each list with tagged names,
        /// and button2 removes deleted names before handing the dictionary back through data.
        /// </summary>
        private Dictionary<View, List<string>> viewFilterDic;
        /// <summary>
        /// Every tagged name from every view, plus the sample view's names. A name used by several
        /// views is added once for each view, so the checked list can show it more than once.
        /// </summary>
        private List<string> docFilterList;
        /// <summary>
        /// Owning form; rows in its listView1 and listView2 are removed for deleted names.
        /// </summary>
        private CopyViewFilter copyForm;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Everything runs inside one try whose catch does nothing. A failure partway through
        /// leaves the list partly filled and also skips the Esc handler and the Load hook at the
        /// bottom.
        /// </summary>
        public BatchDeleteForm(CopyFilterData data, CopyViewFilter form, System.Drawing.Point location, Dictionary<string, List<ViewFamilyTypeInfo>> viewFamilyTypeDic, Dictionary<View, List<string>> viewFitlerDic)
        {
            try
            {
                InitializeComponent();
                //获取 UIDoc
                this.data = data;
                this.viewFamilyTypeDic = viewFamilyTypeDic;
                this.viewFilterDic = viewFitlerDic;

                #region 材质的过滤器名称
                // This block has its own empty catch, so a failure here leaves viewFilterDic
                // partly rewritten while the rest of the constructor still runs.
                try
                {
                    // Names of the document's materials, leaving out empty names, the name "按类别"
                    // and any name in ViewFamilyTypeInfo.MaterialType; only these count as
                    // materials below.
                    var materialLst = new Autodesk.Revit.DB.FilteredElementCollector(this.data.Document).OfClass(typeof(Material))
                    .ToElements().Select(x => x as Material).Where(x => x != null && !string.IsNullOrEmpty(x.Name) && x.Name != "按类别" && !ViewFamilyTypeInfo.MaterialType.Contains(x.Name)).Select(x => x.Name).ToList();

                    // Keys is copied with ToList because the loop assigns viewFilterDic[v] below,
                    // and changing a Dictionary while enumerating its keys can make the enumerator
                    // throw.
                    foreach (var v in this.viewFilterDic.Keys.ToList())
                    {
                        var ids = v.GetFilters();
                        // Maps each name on this view to BrirodorFilter flags; ParameterFilter and
                        // MaterialFilter are combined with | when a name is both.
                        var strF = new Dictionary<string, BrirodorFilter>();
                        foreach (var id in ids)
                        {
                            Element e = v.Document.GetElement(id);
                            strF[e.Name] = BrirodorFilter.ParameterFilter;
                        }

                        ids = v.GetMaterial();
                        foreach (var id in ids)
                        {
                            Element e = v.Document.GetElement(id);
                            if (materialLst.Contains(e.Name))
                            {
                                // This is a plain assignment, not |=, so a name that is both a
                                // filter on the view and one of its materials becomes
                                // MaterialFilter here. It gets ParameterFilter back only if the
                                // old list names it. For example, "A" as filter, material and
                                // old-list entry goes ParameterFilter, then MaterialFilter, then
                                // ParameterFilter|MaterialFilter, and is shown as "A[过滤器/材质]".
                                strF[e.Name] = BrirodorFilter.MaterialFilter;
                            }
                        }

                        // For names from the old list, a name already seen gains ParameterFilter.
                        // An unseen name counts as a material if materialLst holds it, and is
                        // UnUse otherwise.
                        foreach (var str in this.viewFilterDic[v])
                        {
                            if (strF.ContainsKey(str))
                            {
                                strF[str] |= BrirodorFilter.ParameterFilter;
                            }
                            else
                            {
                                bool isM = false;

                                if (materialLst.Contains(str))
                                {
                                    isM = true;
                                }
                                if (isM)
                                {
                                    strF[str] = BrirodorFilter.MaterialFilter;
                                }
                                else
                                {
                                    strF[str] = BrirodorFilter.UnUse;
                                }
                            }
                        }

                        // The list is rebuilt from strF's keys, so each name appears once per
                        // view; UnUse names and any other flag value are left out.
                        viewFilterDic[v] = new List<string>();
                        foreach (var key in strF.Keys)
                        {
                            if (strF[key] == (BrirodorFilter.ParameterFilter | BrirodorFilter.MaterialFilter))
                            {
                                viewFilterDic[v].Add(key + "[过滤器/材质]");
                            }
                            else if (strF[key] == BrirodorFilter.ParameterFilter)
                            {
                                viewFilterDic[v].Add(key + "[过滤器]");
                            }
                            else if (strF[key] == BrirodorFilter.MaterialFilter)
                            {
                                viewFilterDic[v].Add(key + "[材质]");
                            }
                        }
                    }
                }
                catch
                {

                }
                #endregion

                #region
                p = location;
                p.Y += 215;
                this.copyForm = form;
                viewFilterNameList = new List<string>();
                docFilterList = new List<string>();

                // The same material query as materialLst, used for the sample view's materials
                // below.
                var docFamilyMaterialList = new Autodesk.Revit.DB.FilteredElementCollector(this.data.Document).OfClass(typeof(Material))
                    .ToElements().Select(x => x as Material).Where(x => x != null && !string.IsNullOrEmpty(x.Name) && x.Name != "按类别" && !ViewFamilyTypeInfo.MaterialType.Contains(x.Name)).Select(x => x.Name).ToList();


                #endregion
                foreach (var item in this.viewFilterDic.Keys)
                {
                    foreach (var viewFilterName in this.viewFilterDic[item])
                    {
                        docFilterList.Add(viewFilterName);
                    }
                }

                var viewList = new FilteredElementCollector(this.data.Document).OfClass(typeof(View)).ToElements();
                // These view types are skipped when picking the sample view. If none qualifies,
                // the first collected element is used. With no views at all, this.view stays null,
                // the loops below throw into the empty catch, and the list stays empty.
                var viewType = new List<ViewType>() { ViewType.Undefined, ViewType.ProjectBrowser, ViewType.SystemBrowser, ViewType.Internal };
                foreach (var viewElement in viewList)
                {
                    var vi = viewElement as View;
                    if (vi != null && !viewType.Contains(vi.ViewType))
                    {
                        this.view = vi;
                        break;
                    }
                }
                if (this.view == null && viewList.Count > 0)
                {
                    this.view = viewList.First() as View;
                }

                // Tags are added without checking, so these names can sit beside entries the same
                // name already got from viewFilterDic, for example both "A[过滤器]" and "A[过滤器/材质]".
                foreach (var viewfileter in this.view.GetFilters())
                {
                    Element v = this.data.Document.GetElement(viewfileter);
                    docFilterList.Add(v.Name + "[过滤器]");
                }

                foreach (var viewfileter in this.view.GetMaterial())
                {
                    Element v = this.data.Document.GetElement(viewfileter);

                    if (docFamilyMaterialList.Contains(v.Name))
                    {
                        docFilterList.Add(v.Name + "[材质]");
                    }
                }
                checkedListBox1.Items.Clear();

                // ListSort with true sorts docFilterList itself in descending order and returns
                // it.
                var sortStrList = ListSort(docFilterList, true);
                foreach (var filterName in sortStrList)
                {
                    checkedListBox1.Items.Add(filterName);
                }
                // Esc closes the form and deletes nothing.
                this.KeyPreview = true;//设置键盘Esc按钮关闭窗体
                this.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) this.Close(); };
                this.Load += BatchDeleteForm_Load;       //装载事件  
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Re-checks the items whose indices are stored in data.FilterChecked. These are positions
        /// in the sorted list, and the first index out of range ends the loop in the empty catch.
        /// </summary>
        private void BatchDeleteForm_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (int checkedIndex in this.data.FilterChecked)
                {
                    this.checkedListBox1.SetItemChecked(checkedIndex, true);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sorts strList in place by string.CompareTo and returns the same list. With isNX true the
        /// comparison is negated for descending order, so ["a","c","b"] becomes ["c","b","a"]. If
        /// the sort throws, the list is returned as it stands.
        /// </summary>
        public List<string> ListSort(List<string> strList, bool isNX)
        {
            try
            {
                if (isNX)
                {
                    strList.Sort((x, y) => (-x.CompareTo(y)));
                }
                else
                {
                    strList.Sort((x, y) => (x.CompareTo(y)));
                }

                return strList;
            }
            catch (Exception ex)
            {
                return strList;
            }

        }

        private void button3_Click(object sender, EventArgs e)
        {
            int count = this.checkedListBox1.Items.Count;
            for (int i = 0; i < count; i++)
            {
                this.checkedListBox1.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Deletes the checked names; nothing happens when no item is checked.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            var filterNameList = new List<string>();
            int count = this.checkedListBox1.Items.Count;
            for (int i = 0; i < count; i++)
            {
                if (this.checkedListBox1.GetItemChecked(i))
                    filterNameList.Add(this.checkedListBox1.Items[i].ToString());
            }
            if (filterNameList.Count > 0)
            {
                // Only this mode touches viewFamilyTypeDic and the document; otherwise only the
                // view lists, data and copyForm's rows are updated.
                if (this.radioButton1.Checked)
                {
                    #region [添加复合后过滤器顺序一样]
                    // Names of all parameter filters in the document, used to confirm that a
                    // filter-tagged name still exists before any id is removed.
                    List<string> docOfViewFilterList = new FilteredElementCollector(this.data.Document)
                        .OfClass(typeof(ParameterFilterElement))
                        .ToElements().Select(x=>x as ParameterFilterElement)
                        .Select(x=>x.Name).ToList();

                    var matNames = new FilteredElementCollector(this.data.Document).OfClass(typeof(Material))
                    .ToElements().Select(x => x as Material).Where(x => x != null && !string.IsNullOrEmpty(x.Name) && x.Name != "按类别" && !ViewFamilyTypeInfo.MaterialType.Contains(x.Name)).Select(x => x.Name).ToList();



                    // For each view type entry and each checked name, the first id in ViewFilterId
                    // whose element's name contains the bare name is removed. Matching is by
                    // substring, so "墙" also matches a filter named "墙A". The break limits removal
                    // to one id per name per entry.
                    foreach (var item in this.viewFamilyTypeDic.Keys)
                    {
                        foreach (var viewFamilyTypeInfo in this.viewFamilyTypeDic[item])
                        {
                            var viewFilPacNum = viewFamilyTypeInfo.ViewFilterId;

                            for (int k = 0; k < filterNameList.Count; k++)
                            {
                                var filterName = filterNameList[k];
                                var remove = false;
                                // A filter-tagged name must still be a parameter filter in the
                                // document, and a material-tagged name must be in matNames, before
                                // any id is removed.
                                if (filterName.Contains("[过滤器/材质]") || filterName.Contains("[过滤器]"))
                                {
                                    remove = true;
                                    filterName = filterName.Replace("[过滤器/材质]", "").Replace("[过滤器]", "");
                                    if (docOfViewFilterList.Contains(filterName))
                                    {
                                        for (int u = 0; u < viewFilPacNum.Count; u++)
                                        {
                                            // An id whose filter is gone from the document, or is no parameter filter, is passed over.
                                            var paramFilterElement = this.data.Document.GetElement(viewFilPacNum[u]) as ParameterFilterElement;
                                            if (paramFilterElement != null && paramFilterElement.Name.Contains(filterName))
                                            {
                                                viewFilPacNum.RemoveAt(u);  //删除重名的过滤器ID
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (filterName.Contains("[材质]"))
                                {
                                    remove = true;
                                    filterName = filterName.Replace("[材质]", "");
                                    if (matNames.Contains(filterName))
                                    {
                                        for (int u = 0; u < viewFilPacNum.Count; u++)
                                        {
                                            // The view's ids are its filters' too: only material ids are read as Material.
                                            var paramFilterElement = this.data.Document.GetElement(viewFilPacNum[u]) as Material;
                                            if (paramFilterElement != null && paramFilterElement.Name.Contains(filterName))
                                            {
                                                viewFilPacNum.RemoveAt(u);  //删除重名的过滤器ID
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Every item the constructor adds carries a tag, so this branch is
                                // reached only by an untagged item; it matches the name against
                                // parameter filters.
                                if (!remove)
                                {

                                    for (int u = 0; u < viewFilPacNum.Count; u++)
                                    {
                                        var paramFilterElement = this.data.Document.GetElement(viewFilPacNum[u]) as ParameterFilterElement;
                                        if (paramFilterElement.Name.Contains(filterName))
                                        {
                                            viewFilPacNum.RemoveAt(u);  //删除重名的过滤器ID
                                            break;
                                        }
                                    }
                                }
                            }


                        }
                    }

                    #endregion
                    #region 增加持票过滤器名称，这个放后面主要是因为前面的替换方法会替换掉持票过滤器名称
                    //替换ListBox中的字符串
                    // The tagged names are kept for DelectFilter and the view lists below.
                    var taggedNames = new List<string>(filterNameList);
                    for (int k = 0; k < filterNameList.Count; k++)
                    {
                        // Strips the tag from each checked name in place; the DIC step sees bare
                        // names.
                        var filterName = filterNameList[k];
                        if (filterName.Contains("[过滤器/材质]"))
                        {
                            filterNameList[k] = filterNameList[k].Replace("[过滤器/材质]", "");
                        }
                        else if (filterName.Contains("[材质]"))
                        {
                            filterNameList[k] = filterNameList[k].Replace("[材质]", "");
                        }
                        else if (filterName.Contains("[过滤器]"))
                        {
                            filterNameList[k] = filterNameList[k].Replace("[过滤器]", "");
                        }
                    }

                    //替换DIC中的字符串
                    foreach (var item in this.viewFamilyTypeDic.Keys)
                    {
                        var index = -1;
                        // A copy is walked, so a view left without filters is removed outside the
                        // enumeration; index is that view's place in the list.
                        foreach (var viewFamilyTypeInfo in this.viewFamilyTypeDic[item].ToList())
                        {
                            var viewFilPacNum = viewFamilyTypeInfo.ViewFilterId;
                            // IndexOf on the live list finds the entry's current place, which
                            // shifts after an earlier RemoveAt in this loop.
                            index = this.viewFamilyTypeDic[item].IndexOf(viewFamilyTypeInfo);
                            for (int k = 0; k < filterNameList.Count; k++)
                            {
                                var filterName = filterNameList[k];
                                // A name tagged as a material only leaves the views' filters alone.
                                if (taggedNames[k].Contains("[材质]"))
                                    continue;

                                //任意模型图元分类
                                if (this.viewFamilyTypeDic[item][index].ViewName.Equals("任意模型图元分类") || this.viewFamilyTypeDic[item][index].ViewName.Equals("任意注释图元分类"))
                                {
                                    // For these two view names, the display text is edited instead
                                    // of calling RemoveFilter: the name followed by "、" is cut out
                                    // of ViewFilterName.
                                    this.viewFamilyTypeDic[item][index].ViewFilterName = this.viewFamilyTypeDic[item][index].ViewFilterName.Replace(filterName + "、", "");

                                    // A non-empty text is wrapped as item, "-  ", the view name
                                    // and "( n 个过滤器：text )"; an empty one leaves only the item and
                                    // the view name.
                                    if (this.viewFamilyTypeDic[item][index].ViewFilterName != string.Empty)
                                    {
                                        // The count is the number of characters after '：', halved
                                        // with integer division. For example, "X：门窗" gives (4 - 1
                                        // - 1) / 2 = 1. With no '：', IndexOf gives -1 and the
                                        // count is the whole length halved.
                                        int filterCount = (this.viewFamilyTypeDic[item][index].ViewFilterName.Length - this.viewFamilyTypeDic[item][index].ViewFilterName.IndexOf('：') - 1) / 2;
                                        this.viewFamilyTypeDic[item][index].ViewFilterName =
                                            item + "-  " + this.viewFamilyTypeDic[item][index].ViewName + "( " + filterCount.ToString() + " 个过滤器" + "：" + this.viewFamilyTypeDic[item][index].ViewFilterName + " )";
                                    }
                                    else
                                    {
                                        this.viewFamilyTypeDic[item][index].ViewFilterName =
                                              item + "-  " + this.viewFamilyTypeDic[item][index].ViewName;
                                    }
                                }
                                else
                                {
                                    // When RemoveFilter returns true, the entry is dropped from
                                    // the list and the remaining names are skipped for it.
                                    var remove = viewFamilyTypeInfo.RemoveFilter(this.data.Document, filterName);
                                    if (remove)
                                    {
                                        this.viewFamilyTypeDic[item][index] = viewFamilyTypeInfo;
                                        this.viewFamilyTypeDic[item].RemoveAt(index);
                                        break;
                                    }
                                }

                            }
                        }
                    }
                    #endregion
                    // The tags are restored so that DelectFilter, the view lists and
                    // DelectCVFFilter all see tagged names.
                    filterNameList = taggedNames;
                    for (int k = 0; k < filterNameList.Count; k++)
                    {
                        // Each call opens and commits its own transactions, outside the one
                        // started further down.
                        DelectFilter(filterNameList[k]);
                    }
                }

                // Runs in both modes; the view lists hold tagged names, so only names still
                // carrying a tag are removed from them, tag and all.
                foreach (var vF in this.viewFilterDic.Keys)
                {
                    for (int k = 0; k < filterNameList.Count; k++)
                    {
                        var filterName = filterNameList[k];

                        if (filterName.Contains("[过滤器/材质]"))
                        {
                            // List.Remove drops the first match, and the constructor builds each
                            // view's list with a name at most once.
                            this.viewFilterDic[vF].Remove(filterName);
                        }
                        else if (filterName.Contains("[材质]"))
                        {
                            this.viewFilterDic[vF].Remove(filterName);
                        }
                        else if (filterName.Contains("[过滤器]"))
                        {
                            this.viewFilterDic[vF].Remove(filterName);
                        }
                    }
                }

                // data is also passed to the tree forms this form opens, so they see the edited
                // dictionaries.
                this.data.ViewFamilyTypeDic = this.viewFamilyTypeDic;
                this.data.ViewFilterDic = this.viewFilterDic;

                // Only DelectCVFFilter runs inside this transaction, and it changes copyForm's
                // list views, not the document.
                using (var t = new Autodesk.Revit.DB.Transaction(this.data.Document, "批量删除过滤器"))
                {
                    t.Start();
                    for (int k = 0; k < filterNameList.Count; k++)
                    {
                        DelectCVFFilter(filterNameList[k]);
                    }
                    t.Commit();
                }
            }
        }

        /// <summary>
        /// Walks up the Parent chain and sets pstartarentName to the root node's Text; for a node C
        /// under B under A, it gives A's text.
        /// </summary>
        private void GetSeleViewStartParentName(TreeNode seleNode, ref string pstartarentName)
        {
            if (seleNode.Parent != null)
            {
                GetSeleViewStartParentName(seleNode.Parent, ref pstartarentName);
            }
            else
            {
                pstartarentName = seleNode.Text;
            }
        }

        /// <summary>
        /// Acts only on tagged names. Only the filter and material named delName without its tag
        /// are deleted, e.g. "墙A[过滤器]" leaves a filter named "墙". Each step commits its own
        /// transaction, so a later failure leaves earlier steps committed.
        /// </summary>
        private void DelectFilter(string delName)
        {
            // All three tags are removed, leaving the bare name that both branches match exactly.
            var name = delName.Replace("[过滤器/材质]", "").Replace("[过滤器]", "").Replace("[材质]", "");
            if (delName.Contains("[过滤器/材质]")||delName.Contains("[过滤器]"))
            {
                // This is an exact match on Name, unlike the substring match in button2.
                var list = new FilteredElementCollector(this.data.Document).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>().Where(x => x.Name == name).ToList();
                if (list != null && list.Count > 0)
                {
                    using (var t = new Autodesk.Revit.DB.Transaction(this.data.Document, "删除过滤器"))
                    {
                        t.Start();
                        foreach (ParameterFilterElement pfe in list)
                        {
                            this.data.Document.Delete(pfe.Id);
                        }
                        t.Commit();
                    }
                }
            }

            if (delName.Contains("[过滤器/材质]") || delName.Contains("[材质]"))
            {
                 var g = new List<ElementId>();
                 // Keeps the material ids of the views in viewFilterDic except those named delName;
                 // each view keeps its own ids among them.
                 ICollection<ElementId> ef = this.viewFilterDic.Keys.SelectMany(x => x.GetMaterial()).Distinct().ToList();

                    // The first MoveNext result is not checked: with no ids, Current is null and
                    // the loop is skipped. Inside the do-while, continue goes to the while test,
                    // so MoveNext still advances past an id that is not a Material.
                    IEnumerator<ElementId> ie = ef.GetEnumerator();
                    ie.MoveNext();
                    ElementId current = ie.Current;
                    if (current != null)
                    {
                        do
                        {
                            var addId = ie.Current;
                            var par = addId.GetElement(this.data.Document) as Material;
                            // An id that is not a Material stays out of g, so SetMaterial below
                            // also leaves it off every view.
                            if (par == null)
                                continue;
                            if (par.Name != name)
                                g.Add(addId);
                        }
                        while (ie.MoveNext());
                    }
                    // The views are stripped of the material in one transaction before the
                    // material itself is deleted in another.
                    using (var t = new Autodesk.Revit.DB.Transaction(this.data.Document, "批量删除过滤器2"))
                    {
                        t.Start();
                        foreach (var v in this.viewFilterDic.Keys)
                        {
                            v.SetMaterial(v.GetMaterial().Where(g.Contains).ToList());
                        }

                        t.Commit();
                    }
                    var list = new FilteredElementCollector(this.data.Document).OfClass(typeof(Material)).Cast<Material>().Where(x => x.Name == name).ToList();
                    if (list != null && list.Count > 0)
                    {
                        using (var t = new Autodesk.Revit.DB.Transaction(this.data.Document, "删除材质过滤器"))
                        {
                            t.Start();
                            foreach (Material pfe in list)
                            {
                                this.data.Document.Delete(pfe.Id);
                            }
                            t.Commit();
                        }
                    }
            }
        }

        /// <summary>
        /// Removes the rows for a deleted name from copyForm: filter tags match listView1 rows,
        /// material tags match listView2 rows, and [过滤器/材质] does both. For example, "门[过滤器/材质]"
        /// removes rows whose text is exactly "门" from both lists.
        /// </summary>
        private void DelectCVFFilter(string delName)
        {
            var name = delName;

            if ((delName.Contains("[过滤器/材质]") || delName.Contains("[过滤器]")))
            {
                name = delName.Replace("[过滤器/材质]", "").Replace("[过滤器]", "");
                foreach (ListViewItem item in this.copyForm.listView1.Items)
                {
                    if (item.Text.Equals(name))
                        item.Remove();
                }
            }
            if (delName.Contains("[过滤器/材质]")||delName.Contains("[材质]"))
            {
                name = delName.Replace("[过滤器/材质]", "").Replace("[材质]", "");
                foreach (ListViewItem item in this.copyForm.listView2.Items)
                {
                    if (item.Text.Equals(name))
                        item.Remove();
                }
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            int count = this.checkedListBox1.Items.Count;
            for (int i = 0; i < count; i++)
            {
                this.checkedListBox1.SetItemChecked(i, false);
            }
        }
        private void checkedListBox1_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs when radioButton2 changes state and acts only when it becomes checked; choosing it
        /// again while it is checked raises nothing. It needs at least one entry in
        /// viewFamilyTypeDic and a selected item. It then strips that item's tag and opens
        /// TreeViewForm at p with viewFilterDic.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton2.Checked)
            {
                if (this.viewFamilyTypeDic.Count > 0)
                {
                    int index = this.checkedListBox1.SelectedIndex;
                    if (index >= 0)
                    {
                        var str = this.checkedListBox1.Items[index].ToString();
                        if (str.Contains("[过滤器/材质]"))
                        {
                            str = str.Replace("[过滤器/材质]", "");
                        }
                        else if (str.Contains("[材质]"))
                        {
                            str = str.Replace("[材质]", "");
                        }
                        else if (str.Contains("[过滤器]"))
                        {
                            str = str.Replace("[过滤器]", "");
                        }

                        TreeViewForm form = new TreeViewForm(this.data, this.viewFilterDic, p, str, "视图过滤器");
                        form.Show();
                    }
                    else
                    {
                        TipsHelpers.ShowTextInfo("请先选择一个过滤器！");
                    }
                }
                else
                {
                    TipsHelpers.ShowTextInfo("视图中没有任何视图过滤器！");
                }
            }
        }
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Works like radioButton2's handler, but opens CVFFilterToViewTree and does not require
        /// viewFamilyTypeDic to have entries.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            int index = this.checkedListBox1.SelectedIndex;
            if (index >= 0)
            {
                var str = this.checkedListBox1.Items[index].ToString();
                if (str.Contains("[过滤器/材质]"))
                {
                    str = str.Replace("[过滤器/材质]", "");
                }
                else if (str.Contains("[材质]"))
                {
                    str = str.Replace("[材质]", "");
                }
                else if (str.Contains("[过滤器]"))
                {
                    str = str.Replace("[过滤器]", "");
                }

                CVFFilterToViewTree form = new CVFFilterToViewTree(this.data, this.viewFilterDic, p, str, "视图过滤器");
                form.Show();
            }
            else
            {
                TipsHelpers.ShowTextInfo("请先选择一个过滤器！");
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchDeleteForm));
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.button4 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkedListBox1
            // 
            resources.ApplyResources(this.checkedListBox1, "checkedListBox1");
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Click += new System.EventHandler(this.checkedListBox1_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(80)))), ((int)(((byte)(150)))));
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(158)))), ((int)(((byte)(72)))));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Name = "button1";
            this.button1.Tag = "";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(80)))), ((int)(((byte)(150)))));
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(158)))), ((int)(((byte)(72)))));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Name = "button2";
            this.button2.Tag = "";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(80)))), ((int)(((byte)(150)))));
            this.button3.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(158)))), ((int)(((byte)(72)))));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Name = "button3";
            this.button3.Tag = "";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.backgroudColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(80)))), ((int)(((byte)(150)))));
            this.groupBox1.BackgroundColorStyle = CalreRen.UI.BackgroundColorStyle.NoGradient;
            this.groupBox1.BackgrounGradientColorLight = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(96)))), ((int)(((byte)(180)))));
            this.groupBox1.BackgrounGradientColorMiddle = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(96)))), ((int)(((byte)(180)))));
            this.groupBox1.BackgrounGradientColorRim = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(80)))), ((int)(((byte)(150)))));
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.BorderColor = System.Drawing.Color.White;
            this.groupBox1.BorderWidth = 0.4F;
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.CornerRadiusOption = CalreRen.UI.CornerRadiusOption.BottomLeft;
            this.groupBox1.cornerSizeRadius = 20;
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.IsAddInnerShowBorderColor = false;
            this.groupBox1.level = 0;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabStop = true;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // BatchDeleteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.button4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkedListBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "BatchDeleteForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
