using System.Windows.Forms;

namespace ClashDetection
{
    /// <summary>
    /// Tree check helper of the clash form.
    /// </summary>
    class BLLTreeNodeSelect
    {
        /// <summary>
        /// 将子节点设为与父节点相同的勾选状态(所有层级)
        /// </summary>
        public void SetChildNodeCheckedState(TreeNode currNode, bool state)
        {
            foreach (TreeNode node in currNode.Nodes)
            {
                node.Checked = state;
                SetChildNodeCheckedState(node, state);
            }
        }
    }
}
