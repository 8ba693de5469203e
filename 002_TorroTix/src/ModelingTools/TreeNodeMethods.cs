using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ModelingTools
{
   internal static class TreeNodeMethods
    {
        /// <summary>
        /// Returns the path to the treeNode
        /// </summary>
        /// <param name="node">treeNode</param>
        /// <returns>path</returns>
        public static List<string> GetFullPath(this TreeNode node)
        {
            // Parents come nearest-first, so they are reversed to run from the root, with the
            // node's own Name last. A root node gives just its own name; node must not be null.
            List<string> name = node.GetAllfatherNodes().Select(n => n.Name).Reverse().ToList();
            name.Add(node.Name);
            return name;
        }


        /// <summary>
        /// Returns The father node of the node
        /// </summary>
        /// <param name="node">node</param>
        /// <returns>father node</returns>
        public static List<TreeNode> GetAllfatherNodes(this TreeNode node)
        {
            List<TreeNode> nodes = new List<TreeNode>();

            // Parents are collected from the nearest up to the root; a null or root node gives an
            // empty list.
            GetfatherNode(node, ref nodes);
            return nodes;
        }


        /// <summary>
        /// Get the father node of the node
        /// </summary>
        /// <param name="node">node</param>
        /// <param name="nodes">List(father node)</param>
        private static void GetfatherNode(TreeNode node, ref List<TreeNode> nodes)
        {
            // Recursion depth equals the node's depth in the tree.
            if (node != null && node.Parent != null)
            {
                nodes.Add(node.Parent);
                GetfatherNode(node.Parent, ref nodes);
            }
        }
    }
}
