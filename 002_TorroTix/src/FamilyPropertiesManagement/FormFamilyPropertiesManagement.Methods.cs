/*
 * Builds and drives the family-type property window. Selecting a tree node fills the grid's first
 * column with that family's type names, and user edits in that column change the rows' pending
 * names. Confirm raises a Revit external event, whose handler renames the changed types and
 * deletes the queued ones in one transaction, because a modeless form cannot change the model
 * outside the Revit API context. The same FamilyTypeData objects are shared by a node's Tag,
 * AllList and the handler, so an edit in the grid is what the handler later writes.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Linq;
using System.Windows.Forms;
using unvell.ReoGrid;
using unvell.ReoGrid.Events;

namespace FamilyPropertiesManagement
{
    public partial class FormFamilyPropertiesManagement
    {
        public partial class FamilyTypeData
        {
            /// <summary>
            /// 是否按族改名: true renames the family (Family.FamilyName), false the type (TypeName).
            /// </summary>
            public bool isFamily;
            /// <summary>
            /// Set to the ElementType that the row was built from.
            /// </summary>
            public ElementType Family { get; set; }
            public string TypeName { get; set; }
            public string new_FamilyName { get; set; }
            /// <summary>The new type name that the batch rename gives: the row's name, which the grid shows and the event writes.</summary>
            public string new_TypeName { get => name; set => name = value; }
        }

        public partial class TypeEditorEvent
        {
            /// <summary>
            /// 修改类型: the rows whose name differs from Orname rename their type, and the rows in
            /// Deletlist are deleted, in one transaction.
            /// </summary>
            public void Execute(UIApplication app)
            {
                Document doc = app.ActiveUIDocument.Document;
                using (Transaction transaction = new Transaction(doc, "族相关属性"))
                {
                    transaction.Start();
                    // Every row loaded so far from any family node is checked, not only the rows
                    // of the family on screen.
                    foreach (FamilyTypeData data in formFamilyPropertiesManagement.AllList)
                    {
                        Element type = doc.GetElement(data.TypeId);
                        // A null type means the element no longer exists, and a row whose name
                        // still equals Orname has no edit, so both are skipped.
                        if (type != null && data.name != data.Orname)
                        {
                            type.Name = data.name;
                            // Orname moves to the new name so that confirming again does not
                            // rename the type a second time.
                            data.Orname = data.name;
                        }
                    }
                    // A null Deletlist is treated as an empty list.
                    foreach (FamilyTypeData data in formFamilyPropertiesManagement.Deletlist ?? new List<FamilyTypeData>())
                    {
                        // Skips rows whose type is already gone, for instance one removed together
                        // with an element deleted earlier in this loop.
                        if (doc.GetElement(data.TypeId) != null)
                        {
                            doc.Delete(data.TypeId);
                        }
                    }
                    // Renames and deletions commit together; an exception before this point leaves
                    // the transaction uncommitted, and its disposal rolls everything back.
                    transaction.Commit();
                }
            }

            public string GetName()
            {
                // Identifies this handler to Revit.
                return "TypeEditorEvent";
            }
        }

        /// <summary>
        /// Places the fixed controls by pixel position; the grid is added later by SetReoGrid at
        /// (220, 40), to the right of the 200-pixel-wide tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.tre_arch = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_Searchbox = new CalreRen.UI.SearchComboBox();
            this.bt_match = new System.Windows.Forms.Button();
            this.bt_clear = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.bt_copy = new System.Windows.Forms.Button();
            this.bt_delet = new System.Windows.Forms.Button();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "搜索";
            this.cb_Searchbox.Location = new System.Drawing.Point(50, 11);
            this.cb_Searchbox.Size = new System.Drawing.Size(150, 20);
            this.bt_match.Location = new System.Drawing.Point(206, 10);
            this.bt_match.Size = new System.Drawing.Size(50, 23);
            this.bt_match.Text = "匹配";
            this.bt_clear.Location = new System.Drawing.Point(262, 10);
            this.bt_clear.Size = new System.Drawing.Size(50, 23);
            this.bt_clear.Text = "清除";
            this.tre_arch.Location = new System.Drawing.Point(12, 40);
            this.tre_arch.Size = new System.Drawing.Size(200, 540);
            this.tre_arch.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(220, 590);
            this.label2.Text = "右键表格: 批量重命名";
            this.bt_copy.Location = new System.Drawing.Point(480, 585);
            this.bt_copy.Size = new System.Drawing.Size(75, 23);
            this.bt_copy.Text = "复制";
            this.bt_delet.Location = new System.Drawing.Point(561, 585);
            this.bt_delet.Size = new System.Drawing.Size(75, 23);
            this.bt_delet.Text = "删除";
            this.bt_ok.Location = new System.Drawing.Point(642, 585);
            this.bt_ok.Size = new System.Drawing.Size(75, 23);
            this.bt_ok.Text = "确定";
            this.bt_ok.Click += new EventHandler(this.bt_ok_Click);
            this.bt_cancle.Location = new System.Drawing.Point(723, 585);
            this.bt_cancle.Size = new System.Drawing.Size(75, 23);
            this.bt_cancle.Text = "取消";
            this.bt_cancle.Click += new EventHandler(this.bt_cancle_Click);
            this.ClientSize = new System.Drawing.Size(824, 620);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_Searchbox);
            this.Controls.Add(this.bt_match);
            this.Controls.Add(this.bt_clear);
            this.Controls.Add(this.tre_arch);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bt_copy);
            this.Controls.Add(this.bt_delet);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancle);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 按类型收集: the element types of this class (of the family named, when one is), one row each.
        /// </summary>
        private void GetTypeSymbol(Type type, string familyName, ref List<FamilyTypeData> list)
        {
            // Only element types are kept, and their rows are tagged DataTy.type; rows collected
            // by category are tagged DataTy.built.
            AddTypes(new FilteredElementCollector(doc).OfClass(type).WhereElementIsElementType().Cast<ElementType>(), DataTy.type, familyName, list);
        }

        /// <summary>
        /// 按类别收集: the element types of this category (of the family named, when one is).
        /// </summary>
        private void GetFamilySymbol(BuiltInCategory builtInCategory, string familyName, ref List<FamilyTypeData> list)
        {
            AddTypes(new FilteredElementCollector(doc).OfCategory(builtInCategory).WhereElementIsElementType().Cast<ElementType>(), DataTy.built, familyName, list);
        }

        private void AddTypes(IEnumerable<ElementType> types, DataTy dataTy, string familyName, List<FamilyTypeData> list)
        {
            foreach (ElementType type in types)
            {
                // A null or empty familyName keeps every type; otherwise the family name must
                // match exactly, case included.
                if (!string.IsNullOrEmpty(familyName) && FamilyNameOf(type) != familyName) continue;
                list.Add(TypeData(type, dataTy));
            }
        }

        private static FamilyTypeData TypeData(ElementType type, DataTy dataTy)
        {
            // name and Orname both start as the current type name; the event renames a type only
            // after name comes to differ from Orname.
            return new FamilyTypeData
            {
                Dataty = dataTy,
                type = type.GetType(),
                name = type.Name,
                Orname = type.Name,
                TypeName = type.Name,
                Category = type.Category?.Name,
                FamilyName = FamilyNameOf(type),
                Family = type,
                TypeId = type.Id,
                id = type.Id,
                dataType = DataType.Normal,
                atlist = new List<AttributeData>()
            };
        }

        private static string FamilyNameOf(ElementType type)
        {
            return type.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString();
        }

        /// <summary>
        /// 表格设置: the grid fills the right of the form; a right click offers the batch rename of
        /// the selected rows.
        /// </summary>
        private void SetReoGrid(MyReoGrid reoGrid)
        {
            reoGrid.Location = new Point(220, 40);
            // The width follows the form: with ClientSize 824 the grid is 824 - 232 = 592 wide,
            // ending 12 pixels from the right edge after the 220 offset.
            reoGrid.Size = new Size(ClientSize.Width - 232, 540);
            reoGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Cached in workset for ShowNode and sheet_DataChang, so SetReoGrid must run before
            // SheetBinding subscribes to its CellDataChanged event.
            workset = reoGrid.CurrentWorksheet;
            workset.CurrentColWidth = 200;
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("批量重命名", null, (s, e) =>
            {
                List<int> rows = reoGrid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).ToList();
                // With no selected cells, the menu item does nothing.
                if (rows.Count == 0) return;
                ISshow = true;
                // The range spans column 0 from the lowest to the highest selected row, so
                // selected rows 2 and 5 give a 4-row range that also includes rows 3 and 4.
                BatchRename(workset, new RangePosition(rows.Min(), 0, rows.Max() - rows.Min() + 1, 1));
            });
            reoGrid.ContextMenuStrip = menu;
            Controls.Add(reoGrid);
        }

        /// <summary>
        /// 窗口打开后: the form and its controls take the UI font.
        /// </summary>
        private void DialogOpened(Form form)
        {
            form.Font = font;
        }

        /// <summary>
        /// 根节点: one root above copies of the given nodes.
        /// </summary>
        private TreeNode CreateCopyDirectoryNode(List<TreeNode> nodes)
        {
            TreeNode root = new TreeNode("全部");
            foreach (TreeNode node in nodes)
            {
                // Clones are added because a TreeNode can belong to only one tree at a time; the
                // original nodes stay where they are.
                root.Nodes.Add((TreeNode)node.Clone());
            }
            return root;
        }

        /// <summary>
        /// 树与表格绑定: selecting a family node (named by its text) lists its types in the sheet, row 0 the header and
        /// row r the type family[r-1]; the node's Tag then holds that list.
        /// </summary>
        private void SheetBinding(TreeView treeView)
        {
            // Selecting a node fills the grid, and CellDataChanged carries user edits back to the
            // rows.
            treeView.AfterSelect += (s, e) => ShowNode(e.Node);
            workset.CellDataChanged += sheet_DataChang;
        }

        private void ShowNode(TreeNode node)
        {
            List<FamilyTypeData> family = node.Tag as List<FamilyTypeData>;
            // The first selection of a node scans every element type in the document and caches
            // the rows in Tag, so later selections reuse the same objects and keep their edited
            // names.
            if (family == null)
            {
                family = new FilteredElementCollector(uiDoc.Document).WhereElementIsElementType().Cast<ElementType>()
                    .Where(t => FamilyNameOf(t) == node.Text).Select(t => TypeData(t, DataTy.type)).ToList();
                node.Tag = family;
                // Each family is added to AllList only once, because later selections find Tag
                // already set; the rename handler works through AllList.
                AllList.AddRange(family);
            }
            SelectNode = node;
            // isBool marks the writes below as made by code, so sheet_DataChang ignores the change
            // events they raise until the flag is cleared.
            isBool = true;
            workset[0, 0] = "类型名称";
            for (int i = 0; i < family.Count; i++)
            {
                // Row i + 1 holds family[i]; for example, the third type, family[2], goes to row
                // 3.
                workset[i + 1, 0] = family[i].name;
            }
            isBool = false;
        }

        /// <summary>
        /// 单元格修改: a name typed in column 0 becomes that row's new name.
        /// </summary>
        private void sheet_DataChang(object sender, CellEventArgs e)
        {
            // Only user edits in column 0, made while a node is selected, are taken.
            if (isBool || SelectNode == null || e.Cell.Column != 0) return;
            List<FamilyTypeData> family = SelectNode.Tag as List<FamilyTypeData>;
            // Row 0 is the header, so row r maps to family[r - 1]; row 0 and rows past the list,
            // such as Count + 1, are ignored.
            if (family != null && e.Cell.Row - 1 >= 0 && e.Cell.Row - 1 < family.Count)
            {
                // Concatenating with an empty string turns null cell data into an empty name
                // instead of throwing.
                family[e.Cell.Row - 1].name = e.Cell.Data + "";
            }
        }

        private void bt_ok_Click(object sender, EventArgs e)
        {
            // Only raises the event; Revit runs its handler later in the API context, so no change
            // is made here and the form stays open.
            ExternalEvent.Raise();
        }

        private void bt_cancle_Click(object sender, EventArgs e)
        {
            // Closes without raising the event, so pending names and queued deletions are not
            // written.
            Close();
        }
    }

    internal static class UiStyle
    {
        /// <summary>界面字体</summary>
        public static Font UIFont = new Font("Microsoft YaHei", 9f);
    }

    internal static class TreeNodeExtensions
    {
        /// <summary>
        /// A class's position in this array is its image index; for example, WallType gives 2.
        /// </summary>
        private static readonly string[] TypeNames = { "ElementType", "FamilySymbol", "WallType", "FloorType", "PipeType", "DuctType" };

        /// <summary>
        /// 树节点图标: the image of the element type's class, 0 for any other class.
        /// </summary>
        public static int GetTreeImgIndex(this TreeNodeCollection nodes, string typeName)
        {
            // The match is exact and case-sensitive on the short class name; a name not in the
            // array gives -1, which maps to 0, the same image as ElementType.
            int index = Array.IndexOf(TypeNames, typeName);
            return index < 0 ? 0 : index;
        }
    }
}
