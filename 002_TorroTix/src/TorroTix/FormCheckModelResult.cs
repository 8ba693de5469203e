/*
 * Shows model-check results in an always-on-top tool window as a tree and lets the user show the
 * related Revit elements. CreatTree adds a top node for each child of the xmlElement field and a
 * node for each grandchild, tagging nodes with an XElement or an ElementId. Values such as names
 * and id dictionaries are read by reflection through getClassPropertyValue. Clicks record the
 * chosen node in the static clickNode, and ShowElement later uses that node's tag to choose what
 * the UIDocument shows. Expanding and collapsing are gated by the isClick flag, which the click
 * handler flips.
 */
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RevitAddInUtility;
using Autodesk.Revit.DB;
using System.Xml.Linq;

namespace TorroTix
{
    public class FormCheckModelResult : CalreRen.BRIRODORBaseForm
    {
        /// <summary>
        /// Flipped on each non-right click. BeforeExpand and BeforeCollapse cancel any change while
        /// it is false, including changes the TreeView starts by itself.
        /// </summary>
        private bool isClick = false;
        /// <summary>
        /// Static, so the last picked node is shared by every instance of this form and survives
        /// hiding; ShowElement and Item_Click read it.
        /// </summary>
        private static System.Windows.Forms.TreeNode clickNode;

        private XElement xmlElement;
        private ResultElements result;
        private ModalLessEventWrap m_modelLessEvent;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeView_checkResult;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

        public ModalLessEventWrap ModalLessEventWrap
        {
            set { m_modelLessEvent = value; }
        }

        public UIDocument uidoc { get; set; }
        public Document doc { get; set; }
        public ResultElements Result 
        {
            get { return result; }
            set { result = value; }
        }

        public FormCheckModelResult()
        {
            InitializeComponent();
            // NodeMouseClick has two handlers, run in the order added: the first records the
            // clicked node, and the second sets the context menu on a right click.
            this.treeView_checkResult.NodeMouseClick +=
                new TreeNodeMouseClickEventHandler(treeView_checkResult_NodeMouseClick);
            this.treeView_checkResult.BeforeExpand +=
                new TreeViewCancelEventHandler(treeView_checkResult_BeforeExpand);
            this.treeView_checkResult.BeforeCollapse +=
                new TreeViewCancelEventHandler(treeView_checkResult_BeforeCollapse);
            this.FormClosed += new FormClosedEventHandler(FormCheckModelResult_FormClosed);
            this.treeView_checkResult.NodeMouseClick +=
                new TreeNodeMouseClickEventHandler(this.treeView_checkResult_MouseDown);
        }
        //初始化树列表

        public void CreatTree()
        {
            // The property array comes from the XElement type and is reused for every child, and
            // each lookup reads its value from the xmlElement field.
            PropertyInfo[] propertys = xmlElement.GetType().GetRuntimeProperties().ToArray();
            IEnumerable<XElement> eleXML = xmlElement.Elements();
            foreach (XElement ele in eleXML)
            {
                string strElementDesription = this.getClassPropertyValue(propertys, "strName").ToString();

                bool isOrphan = (bool)this.getClassPropertyValue(propertys, "isOrphan");
                List<ElementId> lstElement = (List<ElementId>)this.getClassPropertyValue(propertys, "lstElementIds");

                string strName_Ele = strElementDesription;


                // Top nodes hold the child XElement in Tag, use image 1 and get the shared context
                // menu.
                TreeNode tn3 = this.treeView_checkResult.Nodes.Add(strName_Ele);
                tn3.Tag = ele;
                tn3.ImageIndex = 1;
                tn3.ContextMenuStrip = this.contextMenuStrip1;

                IEnumerable<XElement> itemT_01 = ele.Elements();
                foreach (XElement itemEle_01 in itemT_01)
                {
                    // The id dictionary is read again for each grandchild. Every entry becomes a
                    // leaf whose text is the key plus its integer id, e.g. "Wall(ID:123)", and
                    // whose Tag is the ElementId.
                    Dictionary<string, ElementId> dictIds = (Dictionary<string, ElementId>)this.getClassPropertyValue(propertys, "dictIds");

                    string strName_Item_01 = itemEle_01.Attribute("key").Value.ToString();
                    TreeNode tn31 = tn3.Nodes.Add(strName_Item_01);
                    tn31.Tag = itemEle_01;
                    tn31.ImageIndex = 0;


                    foreach (KeyValuePair<string, ElementId> kvp in dictIds)
                    {
                        String strValue = kvp.Key + "(ID:" + kvp.Value.IntegerValue.ToString() + ")";

                        TreeNode tn311 = tn31.Nodes.Add(strValue);
                        tn311.Tag = kvp.Value;
                        tn311.ImageIndex = 2;
                        tn311.ContextMenuStrip = this.contextMenuStrip1;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the value of the first property whose name matches exactly, read from xmlElement
        /// whatever type the array describes. A name not in the array gives null.
        /// </summary>
        private object getClassPropertyValue(PropertyInfo[] propertys, string propertyName)
        {
            if (propertys.FirstOrDefault((a) => a.Name.Equals(propertyName)) != null)
            {
                return propertys.First((a) => a.Name.Equals(propertyName)).GetValue(xmlElement, new object[] { });
            }
            return null;
        }

        private void treeView_checkResult_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }
        //显示元素
        public void ShowElement(UIApplication uiapp)
        {
            // Works only after a click has picked a node; with none, or with a null Tag, the
            // method returns and the form stays visible.
            if (clickNode == null)
            {
                return;
            }
            if ((XElement)clickNode.Tag == null)
            {
                return;
            }

            // The form is hidden before any element is shown and is not shown again by this
            // method.
            this.Hide();

            XElement xmlEle = (XElement)clickNode.Tag;

            bool bError = false;
            List<ElementId> ids = new List<ElementId>();

            // The tag's element name picks the action. Item shows each id in the dictionary one at
            // a time. ItemType shows all ids of its parent's dictionary together. ItemInstance
            // shows the single id in its "id" attribute, which must parse as an int.
            if (xmlEle.Name == "Item")
            {
                if (this.getClassPropertyValue(xmlEle.GetType().GetRuntimeProperties().ToArray(), "dictIds") == null)
                {
                    bError = true;
                }
                else
                {
                    Dictionary<string, ElementId> dicIds = (Dictionary<string, ElementId>)this.getClassPropertyValue(xmlEle.GetType().GetRuntimeProperties().ToArray(), "dictIds");
                    showEleFromDic(dicIds);
                }
            }

            else if (xmlEle.Name == "ItemType")
            {
                if (this.getClassPropertyValue(xmlEle.Parent.GetType().GetRuntimeProperties().ToArray(), "dictIds") == null)
                {
                    bError = true;
                }
                else
                {
                    Dictionary<string, ElementId> dicIds = (Dictionary<string, ElementId>)this.getClassPropertyValue(xmlEle.Parent.GetType().GetRuntimeProperties().ToArray(), "dictIds");
                    showElesFromDic(dicIds);
                }
            }
            else if (xmlEle.Name == "ItemInstance")
            {

                ElementId id = new ElementId(int.Parse(xmlEle.Attribute("id").Value));
                showEleFromId(id);

            }
            else
            {
                bError = true;
            }
            if (bError)
            {
                return;
            }

        }

        /// <summary>
        /// Calls ShowElements once per id with a one-element list, whereas showElesFromDic passes
        /// all ids in one call.
        /// </summary>
        private void showEleFromDic(Dictionary<string, ElementId> dicIds)
        {
            foreach (ElementId id in dicIds.Values)
            {
                List<ElementId> ids = new List<ElementId>();

                ids.Add(id);

                uidoc.ShowElements(ids);
            }
        }
        private void showElesFromDic(Dictionary<string, ElementId> dicIds)
        {
            List<ElementId> ids = new List<ElementId>();

            foreach (ElementId o in dicIds.Values)
            {
                ids.Add(o);
            }

            uidoc.ShowElements(ids);
        }
        private void showEleFromId(ElementId id)
        {
            List<ElementId> ids = new List<ElementId>();

            ids.Add(id);
            uidoc.ShowElements(ids);
        }
        private void showElesFromList(List<ElementId> listIds)
        {
            uidoc.ShowElements(listIds);
        }


        /// <summary>
        /// Closing is cancelled and the form only hidden, so the same instance and its tree can be
        /// shown again.
        /// </summary>
        private void FormCheckModelResult_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;

            return;
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }
        #region 右键菜单
        private void treeView_checkResult_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click turns the previously picked node white and this one AliceBlue and
            // records it as clickNode. It leaves isClick and expansion alone.
            if (e.Button == MouseButtons.Right)
            {
                // 右键菜单
                if (clickNode != null)
                {
                    clickNode.BackColor = System.Drawing.Color.White;
                }

                e.Node.BackColor = System.Drawing.Color.AliceBlue;
                clickNode = e.Node;
                return;
            }
            // Other buttons flip isClick before the expand or collapse below, so that request is
            // allowed only when the flip leaves the flag true.
            this.isClick = !this.isClick;

            // A left click records only leaves that have a parent as the pick; nodes with children
            // are toggled open or closed instead.
            if (e.Node.Nodes.Count == 0)
            {
                if (e.Node.Parent != null)
                {
                    // 处理该部分
                    TreeNode selectNode = e.Node;
                    if (clickNode != null)
                    {
                        clickNode.BackColor = System.Drawing.Color.White;
                    }
                    selectNode.BackColor = System.Drawing.Color.AliceBlue;

                    clickNode = selectNode;
                }
            }
            else if (e.Node.IsExpanded == true)
            {
                e.Node.Collapse();
            }
            else
            {
                e.Node.Expand();
            }
        }
        #endregion
        private void treeView_checkResult_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (this.isClick == false)
            {
                e.Cancel = true;
                return;
            }
            e.Node.ImageIndex = 1;
            e.Node.SelectedImageIndex = 1;
        }
        private void treeView_checkResult_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (this.isClick == false)
            {
                e.Cancel = true;
                return;
            }
            e.Node.ImageIndex = 2;
            e.Node.SelectedImageIndex = 2;
        }

        private void FormCheckModelResult_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        #region 鼠标选中节点
        /// <summary>
        /// Registered for NodeMouseClick, so X and Y are relative to the TreeView, as GetNodeAt
        /// expects.
        /// </summary>
        private void treeView_checkResult_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                System.Drawing.Point ScreenPoint;
                TreeNode ClickNode;
                //获取右键点击在TreeView控件上的位置
                ScreenPoint = new System.Drawing.Point(e.X, e.Y);
                //根据右键菜单在TreeView控件上的位置获取右键点击的节点TreeNode
                ClickNode = this.treeView_checkResult.GetNodeAt(ScreenPoint);
                //如果获取得到右键点击的节点TreeNode           
                if (ClickNode != null)
                {
                    // This runs after the handler above for the same right click, and it sets
                    // that node's context menu.
                    ClickNode.ContextMenuStrip = this.contextMenuStrip1;

                }
            }
        }
        #endregion
        #region 检查模型右键菜单
        /// <summary>
        /// Takes the context menu's second item by index, so the menu needs at least two items when
        /// this runs; a click on that item then calls Item_Click.
        /// </summary>
        private void FormCheckModelResult_Load(object sender, EventArgs e)
        {
            //添加菜单项
            ToolStripItem itemSha = this.contextMenuStrip1.Items[1];
            itemSha.Tag = "Item";
            itemSha.Click += this.Item_Click;
        }

        /// <summary>
        /// Makes the same checks on clickNode as ShowElement; when they pass, the form is only
        /// hidden.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            if (clickNode == null)
            {
                return;
            }
            if ((XElement)clickNode.Tag == null)
            {
                return;
            }

            this.Hide();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("探测结果");
            this.treeView_checkResult = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // treeView_checkResult
            // 
            this.treeView_checkResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.treeView_checkResult.Location = new System.Drawing.Point(0, 70);
            this.treeView_checkResult.Name = "treeView_checkResult";
            treeNode1.Name = "探测节点";
            treeNode1.Text = "探测结果";
            this.treeView_checkResult.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeView_checkResult.Size = new System.Drawing.Size(100, 24);
            this.treeView_checkResult.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // FormCheckModelResult
            // 
            this.ClientSize = new System.Drawing.Size(100, 94);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.treeView_checkResult);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormCheckModelResult";
            this.ShowInTaskbar = false;
            this.Text = "模型检查";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCheckModelResult_FormClosing);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
