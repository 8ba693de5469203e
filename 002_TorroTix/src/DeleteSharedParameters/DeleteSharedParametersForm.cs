/*
 * Lets the user build a list of parameters to delete from a tree of bound definitions. The tree
 * shows only definitions whose name equals a shared parameter element's name. Each appears as a
 * root node with one child per bound category, and _nodeDefinitionDic maps root nodes back to
 * definitions. The chosen list is kept twice and in the same order: as text in selectedBox and as
 * definitions in _selectDefinitions. The caller reads _selectDefinitions once the dialog returns
 * OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CalreRen.Common;
namespace DeleteSharedParameters
{
    public partial class DeleteSharedParametersForm : System.Windows.Forms.Form
    {
        internal Document _doc;
        private int _selectedIndex = -1;
        /// <summary>
        /// Only root nodes are keys and category child nodes never are, so choosing a child adds
        /// nothing.
        /// </summary>
        internal Dictionary<TreeNode, Definition> _nodeDefinitionDic = new Dictionary<TreeNode, Definition>();
        internal List<Definition> _selectDefinitions = new List<Definition>();
        internal Dictionary<Definition, CategorySet> _definitionBds;
        /// <summary>
        /// Holds the names of every SharedParameterElement and decides which definitions are
        /// listed.
        /// </summary>
        private List<string> _sharedParameters = new List<string>();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox searchBox;
        private System.Windows.Forms.ListBox selectedBox;
        private SelectTreeView.MultiSelectTreeView parasTreeView;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.Button selectAllButton;
        private System.Windows.Forms.Button removeAllButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private CalreRen.UI.GroupBoxRound groupBox1;

        public DeleteSharedParametersForm(Document doc, Dictionary<Definition, CategorySet> bds)
        {
            InitializeComponent();
            _doc = doc;
            _sharedParameters = new FilteredElementCollector(_doc).OfClass(typeof(SharedParameterElement)).Cast<SharedParameterElement>().Select(p => ((Element)p).Name).ToList();
            _definitionBds = bds;
        }
        private void Form_Load(object sender, EventArgs e)
        {
            // Roots are sorted by definition name and their category children by category name. A
            // child's label is a leading space, the category name, a hyphen and the category id.
            List<Definition> definitionslist = _definitionBds.Keys.OrderBy(p => p.Name).ToList();
            foreach (var definition in definitionslist)
            {
                // A bound definition with no shared parameter element of the same name is left
                // out.
                if (!_sharedParameters.Contains(definition.Name)) continue;
                TreeNode node = parasTreeView.Nodes.Add(definition.Name, definition.Name);
                _nodeDefinitionDic.Add(node, definition);
                List<Category> categories = _definitionBds[definition].OfType<Category>().OrderBy(p => p.Name).ToList();
                foreach (Category category in categories)
                {
                    node.Nodes.Add(category.Name, " " + category.Name + "-" + category.Id.ToString());
                }
            }
        }
        /// <summary>
        /// 按钮添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddButton_Click(object sender, EventArgs e)
        {
            bool flag = true;
            foreach (TreeNode node in parasTreeView.SelectedNodes)
            {
                // Only selected nodes found in the map are added. If none are, the message is
                // shown and nothing changes.
                if(_nodeDefinitionDic.ContainsKey(node))
                {
                    selectedBox.Items.Add(node.Text);
                    _selectDefinitions.Add(_nodeDefinitionDic[node]);
                    flag = false;
                }
            }
            if (flag) MessageBox.Show("没有选择可删除的共享参数");
        }
        /// <summary>
        /// 按钮 移除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            if (selectedBox.SelectedIndex < 0) return;
            // The definition list is trimmed before the box item because removing the item changes
            // SelectedIndex. Both lists must stay index-aligned for this to remove the right
            // definition.
            _selectDefinitions.RemoveAt(selectedBox.SelectedIndex);
            selectedBox.Items.RemoveAt(selectedBox.SelectedIndex);
        }
        /// <summary>
        /// 按钮 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectAllButton_Click(object sender, EventArgs e)
        {
            // Appends every root now in the tree, which after a search is only the matching ones,
            // whether or not it is already listed.
            foreach (TreeNode node in parasTreeView.Nodes)
            {
                if(_nodeDefinitionDic.ContainsKey(node))
                {
                    selectedBox.Items.Add(node.Text);
                    _selectDefinitions.Add(_nodeDefinitionDic[node]);
                }
            }
        }
        /// <summary>
        /// 按钮 移除所有
        /// </summary>
        private void removeAllButton_Click(object sender, EventArgs e)
        {
            selectedBox.Items.Clear();
            _selectDefinitions.Clear();
        }
        /// <summary>
        /// 按钮 确定
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a dialog closes it, so an empty list ends ShowDialog with
            // Cancel and the command returns without deleting anything.
            if (selectedBox.Items.Count == 0)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        /// <summary>
        /// 按钮 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// 查找 文本框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchBox_TextChanged(object sender, EventArgs e)
        {
            // The filter is a case-insensitive substring test on the name, and empty text matches
            // every shared definition.
            List<Definition> definitions = new List<Definition>();
            foreach (Definition definition in _definitionBds.Keys)
            {
                if (_sharedParameters.Contains(definition.Name) && definition.Name.ToUpper().Contains(searchBox.Text.ToUpper()))
                {
                    definitions.Add(definition);
                }
            }
            // The tree is rebuilt from scratch with roots in the order the map yields its keys and
            // children unsorted. Map entries for the removed nodes remain, but lookups only ever
            // use nodes that are in the tree.
            parasTreeView.Nodes.Clear();
            foreach (var definition in definitions)
            {
                TreeNode node = parasTreeView.Nodes.Add(definition.Name, definition.Name);
                _nodeDefinitionDic.Add(node, definition);
                foreach (Category category in _definitionBds[definition])
                {
                    node.Nodes.Add(category.Name, " " + category.Name + "-" + category.Id.ToString());
                }
            }
        }
        /// <summary>
        ///  决定左侧选中项
        /// </summary>
        private void selectedBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedIndex = this.selectedBox.SelectedIndex;
        }

        /// <summary>
        /// 双击文件
        /// </summary>
        private void parasTreeView_DoubleClick(object sender, EventArgs e)
        {
            // Works like the Add button: selected root nodes are appended, and a message is shown
            // when there are none.
            bool flag = true;
            foreach (TreeNode node in parasTreeView.SelectedNodes)
            {
                if(_nodeDefinitionDic.ContainsKey(node))
                {
                    selectedBox.Items.Add(node.Text);
                    _selectDefinitions.Add(_nodeDefinitionDic[node]);
                    flag = false;
                }
            }
            if (flag) MessageBox.Show("没有选择可删除的共享参数");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
