/*
 * Builds the path of a WinForms tree node from the root down to the node, either as nodes or as
 * their Text values.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MepProjects
{
    /// <summary>
    /// TreeNode类扩展方法
    /// </summary>
    internal static class TreeNodeMethods
    {
        /// <summary>
        /// 获取完全路径
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static List<string> GetFullPath(this TreeNode node)
        {
            List<string> result = new List<string>();
            List<TreeNode> nodes = node.GetAllfatherNodes();
            foreach (TreeNode item in nodes)
          
            {
                result.Add(item.Text);
            }
            return result;
        }
        /// <summary>
        /// 获取TreeNode上级所有节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static List<TreeNode> GetAllfatherNodes(this TreeNode node)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            GetfatherNode(node,ref nodes);
            return nodes;
        }
        /// <summary>
        /// 获取一个节点的父节点（逐级向上执行递归）
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodes"></param>
        private static void GetfatherNode(TreeNode node,ref List<TreeNode> nodes)
        {
            // Adds the node, then recurses to its parent while HasFatherNode reports one. At the
            // top the shared list is reversed once, so it runs root first. For root A, child B and
            // grandchild C, starting at C collects C, B, A and returns A, B, C.
            bool flag= node.HasFatherNode();
            nodes.Add(node);
            if(flag)
            {
                GetfatherNode(node.Parent, ref nodes);
            }else
            {
                nodes.Reverse();
            }
        }
    }
}
