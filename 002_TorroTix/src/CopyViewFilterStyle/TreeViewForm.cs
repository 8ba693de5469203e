/*
 * Preview windows that put one root node, named after a filter or material, over every view whose
 * name list holds that name. CVFFilterToViewTree only passes its arguments on to the base
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace CopyViewFilterStyle
{
    /// <summary>
    /// 预览：列出使用该过滤器（或材质）的视图
    /// </summary>
    public class TreeViewForm : Form
    {
        public TreeView treeView1 = new TreeView();

        public TreeViewForm(CopyFilterData data, Dictionary<View, List<string>> viewFilterDic, System.Drawing.Point location, string filterName, string title)
        {
            this.Text = title;
            // A manual start position lets the given location take effect.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = location;
            this.treeView1.Dock = DockStyle.Fill;
            this.Controls.Add(this.treeView1);

            // 名称可带标签，如 "墙[过滤器]"
            TreeNode root = this.treeView1.Nodes.Add(filterName);
            // A name matches exactly or when followed by a "[" tag: "Wall" matches "Wall" and
            // "Wall[x]" but not "Walls". Any keeps each view only once.
            foreach (View view in viewFilterDic.Keys.Where(v => viewFilterDic[v].Any(s => s == filterName || s.StartsWith(filterName + "["))))
            {
                root.Nodes.Add(view.Name);
            }
            root.Expand();
        }
    }

    /// <summary>
    /// 过滤器到视图的树
    /// </summary>
    public class CVFFilterToViewTree : TreeViewForm
    {
        public CVFFilterToViewTree(CopyFilterData data, Dictionary<View, List<string>> viewFilterDic, System.Drawing.Point location, string filterName, string title)
            : base(data, viewFilterDic, location, filterName, title)
        {
        }
    }
}
