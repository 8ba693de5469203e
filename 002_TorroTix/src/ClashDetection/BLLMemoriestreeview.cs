/*
 * Saves and restores a two-level TreeView for a given document name as treeview.xml under the
 * user's application data folder, in ClashData\<docname>. WriteTreeview hand-builds the XML with a
 * node element for each top-level node, holding one for each of its children. readtreeview parses
 * that file back with XmlDocument and rebuilds the tree. Both methods derive the same path from
 * docname, so a tree saved under one name is reloaded by passing that name again.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace ClashDetection
{
    class BLLMemoriestreeview
    {
        public static void WriteTreeview(TreeView treeview, string docname)
        {
            // CreateDirectory does nothing if the folder already exists, and the FileStream below
            // would fail without it.
            System.IO.Directory.CreateDirectory(Application.UserAppDataPath + "\\ClashData\\" + docname);
            string filename = Application.UserAppDataPath + "\\ClashData\\" + docname + "\\treeview.xml";
            // FileMode.Create truncates any existing file, so each save replaces the previous one.
            System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8);
            string endl = "\r\n";

            try
            {
                sw.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + endl);
                sw.Write("<treeview>" + endl);
                foreach (TreeNode NODE in treeview.Nodes)
                {
                    // Escape turns &, <, > and quotes into entities so node text stays valid XML,
                    // and the bools concatenate as "True" or "False".
                    sw.Write("<node text=\"" + System.Security.SecurityElement.Escape(NODE.Text) + "\" select=\"" + NODE.Checked + "\" expand=\"" + NODE.IsExpanded + "\">" + endl);
                    foreach (TreeNode node in NODE.Nodes)
                    {
                        // Only two levels are written, so grandchildren and deeper nodes are not
                        // saved.
                        sw.Write("<node text=\"" + System.Security.SecurityElement.Escape(node.Text) + "\" select=\"" + node.Checked + "\" expand=\"" + node.IsExpanded + "\">" + endl);
                        sw.Write("</node>" + endl);
                    }
                    sw.Write("</node>" + endl);
                }
                sw.Write("</treeview>" + endl);
            }
            finally
            {
                // The writer closes first so its buffered text is flushed before the stream
                // closes.
                sw.Close();
                fs.Close();
            }
        }
        public static void readtreeview(TreeView treeview, string docname)
        {
            string filename = Application.UserAppDataPath + "\\ClashData\\" + docname + "\\treeview.xml";
            // If there is no saved file, the tree is left unchanged.
            if (System.IO.File.Exists(filename) == false) return;

            System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs, Encoding.UTF8);

            int tmp = treeview.Nodes.Count - 1;
            // Removing from the last index down keeps the remaining indices valid.
            for (int i = tmp; i >= 0; i--)
            {
                treeview.Nodes.RemoveAt(i);
            }
            // The tree is already cleared here, so a malformed file leaves it empty and the
            // exception propagates.
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(sr);
                XmlNodeList NODE = xmldoc.SelectSingleNode("treeview").ChildNodes;
                foreach (XmlNode node in NODE)
                {
                    TreeNode n = new TreeNode();
                    n.Text = node.Attributes["text"].InnerText;
                    // Convert.ToBoolean parses the "True" and "False" strings that WriteTreeview
                    // writes.
                    n.Checked = Convert.ToBoolean(node.Attributes["select"].InnerText);
                    // Every restored top-level node is expanded.
                    n.Expand();
                    treeview.Nodes.Add(n);
                    foreach (XmlNode nodes in node.ChildNodes)
                    {
                        TreeNode ns = new TreeNode();
                        ns.Text = nodes.Attributes["text"].InnerText;
                        ns.Checked = Convert.ToBoolean(nodes.Attributes["select"].InnerText);
                        n.Nodes.Add(ns);
                    }
                }
            }
            finally
            {
                sr.Close();
                fs.Close();
            }
        }
    }
}
