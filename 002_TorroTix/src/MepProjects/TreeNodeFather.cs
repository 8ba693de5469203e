using System.Windows.Forms;

namespace MepProjects
{
    /// <summary>
    /// 节点扩展
    /// </summary>
    internal static class TreeNodeFather
    {
        /// <summary>The node has a parent node (it is not a root).</summary>
        public static bool HasFatherNode(this TreeNode node)
        {
            return node.Parent != null;
        }
    }
}
