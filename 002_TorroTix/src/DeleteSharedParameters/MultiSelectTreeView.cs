using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelectTreeView
{
    /// <summary>
    /// A TreeView where Ctrl+click adds or takes away a node from the selection and a plain click
    /// selects that node alone; SelectedNodes holds the selection in click order.
    /// </summary>
    public class MultiSelectTreeView : TreeView
    {
        private readonly List<TreeNode> m_SelectedNodes = new List<TreeNode>();

        public List<TreeNode> SelectedNodes
        {
            get { return m_SelectedNodes; }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            // The built-in single selection is not used; the nodes are painted here instead.
            e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (m_SelectedNodes.Contains(e.Node))
                {
                    m_SelectedNodes.Remove(e.Node);
                    PaintNode(e.Node, false);
                }
                else
                {
                    m_SelectedNodes.Add(e.Node);
                    PaintNode(e.Node, true);
                }
            }
            else
            {
                foreach (TreeNode node in m_SelectedNodes) PaintNode(node, false);
                m_SelectedNodes.Clear();
                m_SelectedNodes.Add(e.Node);
                PaintNode(e.Node, true);
            }
        }

        private void PaintNode(TreeNode node, bool selected)
        {
            node.BackColor = selected ? SystemColors.Highlight : BackColor;
            node.ForeColor = selected ? SystemColors.HighlightText : ForeColor;
        }
    }
}
