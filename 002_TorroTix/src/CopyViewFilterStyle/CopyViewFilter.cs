/*
 * Main window for copying view-filter styles. On Load it builds the view tree from the node paths
 * in Dictionary_ViewType, then lists CurrentView's filters in listView1 and the statically kept
 * copied set in listView2. button1 runs CopyOrPaste, which loads data with the current view's
 * filters and raises the CopyViewFilterSet external event; button3 opens the batch-delete window
 * and button2 closes. Dictionary_ViewType, CurrentView and data.doc must be set before the form
 * loads.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace CopyViewFilterStyle
{
    /// <summary>
    /// 复制视图过滤器样式主界面：左侧视图树（视图及其过滤器），右侧当前视图的过滤器（listView1）
    /// 和已复制的过滤器（listView2）。复制/粘贴通过外部事件 CopyViewFilterExecute 执行。
    /// </summary>
    public class CopyViewFilter : Form
    {
        /// <summary>
        /// 与外部事件共用的数据
        /// </summary>
        public CopyFilterData data = new CopyFilterData();

        /// <summary>
        /// 视图类型名称为键的视图信息
        /// </summary>
        public Dictionary<string, List<ViewFamilyTypeInfo>> Dictionary_ViewType { get; set; }

        /// <summary>
        /// 当前活动视图
        /// </summary>
        public View CurrentView { get; set; }

        /// <summary>
        /// 当前视图的树节点路径
        /// </summary>
        public string TreeNodePath { get; set; }

        /// <summary>
        /// 当前视图的树节点路径的各节点
        /// </summary>
        public List<string> PathList { get; set; }

        /// <summary>
        /// 视图树的起始节点
        /// </summary>
        public TreeNode TreeView_Node { get; set; }

        public BaseTreeView treeView1;
        public ListView listView1;
        public ListView listView2;
        private Button button1;
        private Button button2;
        private Button button3;

        public CopyViewFilter()
        {
            InitializeComponent();
        }

        private void CopyViewFilter_Load(object sender, System.EventArgs e)
        {
            // 以视图浏览器的节点路径建立视图树，每个视图下列出其过滤器
            List<string> paths = Dictionary_ViewType.Values.SelectMany(l => l).Select(i => i.NodePath ?? "").Distinct().ToList();
            // Each distinct path is built once, with a null NodePath read as empty.
            foreach (string path in paths)
            {
                // An empty path splits into no parts, so its node is named "Custom" followed by
                // the separator.
                List<string> pathList = path.Split(new[] { Lan.Instance.GetPath }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
                TreeNode node = new TreeNode(pathList.Count > 0 ? pathList.Last() : "Custom" + Lan.Instance.GetPath);
                TreeNode root = new TreeNode();
                CopyFilterTool.AddTreeNodeFilterPath(Dictionary_ViewType, root, node, pathList, path);
                // Nodes are built under a throwaway root and then moved. Each is removed first
                // because a TreeNode can belong to only one collection, and ToList takes a
                // snapshot of the collection being changed.
                foreach (TreeNode n in root.Nodes.Cast<TreeNode>().ToList())
                {
                    root.Nodes.Remove(n);
                    treeView1.Nodes.Add(n);
                }
            }
            TreeView_Node = CopyFilterTool.GetStartTreeNode(data.doc, treeView1);
            TreeView_Node?.Expand();
            ShowFilters();
        }

        /// <summary>
        /// 当前视图的过滤器样式
        /// </summary>
        public List<BrirodorFilter> CurrentViewFilters()
        {
            // Gathers the filters of every entry whose ViewId equals CurrentView's Id; CurrentView
            // must not be null here.
            return Dictionary_ViewType.Values.SelectMany(l => l)
                .Where(i => i.ViewId == CurrentView.Id)
                .SelectMany(i => i.FilterDic.Values).ToList();
        }

        private void ShowFilters()
        {
            listView1.Items.Clear();
            listView2.Items.Clear();
            CopyFilterTool.SetListView(data.doc, data.doc.Application.Language, CurrentViewFilters(), this, listView1);
            CopyFilterTool.SetListView(data.doc, data.doc.Application.Language, ViewFilterSetsData.SetBrirodorFilters, this, listView2);
            // ViewFilterSetsData is static, so once a set is copied the button reads 粘贴, even when
            // the window is opened again.
            button1.Text = ViewFilterSetsData.SetBrirodorFilters.Count == 0 ? "复制" : "粘贴";
        }

        /// <summary>
        /// 复制当前视图的过滤器样式；已复制过时，粘贴到当前视图
        /// </summary>
        public void CopyOrPaste()
        {
            List<BrirodorFilter> filters = CurrentViewFilters();
            data.SetViewBrirodorFilters = filters;
            // ToDictionary throws on a repeated FilterId, so the current view's list must hold
            // each filter only once.
            data.SetViewTransparencyState = filters.ToDictionary(f => f.FilterId, f => f.Transparency);
            data.DeleteViewFilters = filters.ToDictionary(f => f.FilterId, f => f.IsShow);
            data.ChangeElementId = filters.Select(f => f.FilterId).ToList();
            // The colour of the first filter, or the type's default when the view has no filters.
            data.color = filters.Select(f => f.Color).FirstOrDefault();
            data.DoExternalEvent(ExecuteTransaction.CopyViewFilterSet);
            ShowFilters();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            CopyOrPaste();
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 批量删除过滤器（及材质）：各视图的过滤器名称交给 BatchDeleteForm
        /// </summary>
        public BatchDeleteForm OpenBatchDelete()
        {
            // Built once and kept in data, so later openings reuse the same view-to-names map; two
            // entries for one view would make ToDictionary throw.
            if (data.ViewFilterDic == null)
                data.ViewFilterDic = Dictionary_ViewType.Values.SelectMany(l => l)
                    .ToDictionary(i => (View)data.doc.GetElement(i.ViewId), i => i.FilterDic.Values.Select(f => f.GetFilter.Name).ToList());
            BatchDeleteForm form = new BatchDeleteForm(data, this, Location, Dictionary_ViewType, data.ViewFilterDic);
            // Show is modeless, so this window stays usable while the batch-delete window is open.
            form.Show();
            return form;
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            OpenBatchDelete();
        }

        /// <summary>
        /// Both list views get the same nine columns, each 70 pixels wide, in a single loop.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new BaseTreeView();
            this.listView1 = new ListView();
            this.listView2 = new ListView();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(12, 12);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(240, 400);
            this.treeView1.TabIndex = 0;
            // 
            // listView1
            // 
            foreach (ListView listView in new[] { this.listView1, this.listView2 })
            {
                listView.View = System.Windows.Forms.View.Details;
                listView.FullRowSelect = true;
                foreach (string column in new[] { "过滤器", "可见性", "透明度", "线颜色", "背景颜色", "前景颜色", "背景填充", "前景颜色", "前景填充" })
                    listView.Columns.Add(column, 70);
            }
            this.listView1.Location = new System.Drawing.Point(264, 12);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(640, 190);
            this.listView1.TabIndex = 1;
            // 
            // listView2
            // 
            this.listView2.Location = new System.Drawing.Point(264, 222);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(640, 190);
            this.listView2.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(748, 424);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.TabIndex = 3;
            this.button1.Text = "复制";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(829, 424);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 25);
            this.button2.TabIndex = 4;
            this.button2.Text = "关闭";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(667, 424);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 25);
            this.button3.TabIndex = 5;
            this.button3.Text = "批量删除";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // CopyViewFilter
            // 
            this.ClientSize = new System.Drawing.Size(916, 461);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "CopyViewFilter";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "复制视图过滤器样式";
            this.Load += new System.EventHandler(this.CopyViewFilter_Load);
            this.ResumeLayout(false);
        }
    }
}
