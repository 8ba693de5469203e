using Autodesk.Revit.DB;
using NetHEightAnalysis2016;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ClashDetection
{
    /// <summary>
    /// Paints a clash tree: one node per category, one child per family type, all unticked.
    /// </summary>
    class BLLPaintTreeViews
    {
        public UIClashForm uiform { get; set; }
        public TreeView treeView { get; set; }
        public Document doc { get; set; }
        public List<CateType> cateTypes { get; set; }

        public BLLPaintTreeViews(UIClashForm uiform, TreeView treeView, Document doc, List<CateType> cateTypes)
        {
            this.uiform = uiform;
            this.treeView = treeView;
            this.doc = doc;
            this.cateTypes = cateTypes;
            treeView.BeginUpdate();
            foreach (CateType cateType in cateTypes)
            {
                TreeNode node = treeView.Nodes.Add(cateType.categoryName);
                node.Tag = cateType;
                foreach (string typeName in cateType.typeColletionNames)
                {
                    node.Nodes.Add(typeName);
                }
            }
            treeView.EndUpdate();
        }
    }
}
