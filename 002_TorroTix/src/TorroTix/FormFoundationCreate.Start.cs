/*
 * Fills the foundation dialog from the Revit document and turns the rows left in its table into
 * foundations. The constructor lists levels by rising elevation in the level box and keeps them in
 * m_LevelList, so SelectedLevel can map the chosen entry back to a Level. It fills the family box
 * with structural foundation symbols. Setting Model loads the model's table into the table
 * control. OK then maps each row still in the grid back to the model's Instances and hands them,
 * with the chosen level and symbol, to CreateFoundations.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TorroTix
{
    /// <summary>
    /// The dialog's start: the document's levels in the level box, the foundation family types in
    /// the family box, and the table control that shows the foundations read from the drawing,
    /// whose selected rows the delete button removes; OK places the foundations left in the table.
    /// </summary>
    public partial class FormFoundationCreate
    {
        /// <summary>
        /// Set only through the Model property; while it is null the OK handler refuses to place
        /// anything.
        /// </summary>
        private FoundationModel m_Model;
        private System.Windows.Forms.Label label_Family;
        private System.Windows.Forms.ComboBox comboBox_Family;

        public FormFoundationCreate(Document doc, int nType)
        {
            this.m_doc = doc;
            this.m_nType = nType;
            InitializeComponent();
            this.m_grid = this.m_TableControl.Grid;

            // Sorted by Elevation, so the lowest level is the first entry and is preselected below
            // whenever the document has any level.
            this.m_LevelList = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(lv => lv.Elevation).ToList();
            foreach (Level lv in this.m_LevelList)
            {
                this.comboBox_Level.Items.Add(lv.Name);
            }
            if (this.comboBox_Level.Items.Count > 0)
                this.comboBox_Level.SelectedIndex = 0;
            CadLayerPick.Fill(this.comboBox_Family, new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_StructuralFoundation), null);
        }

        //读出的基础：在表中列出
        public FoundationModel Model
        {
            set
            {
                this.m_Model = value;
                // Each assignment rebuilds the grid from the model's table and does not add to
                // what the grid already shows.
                this.m_TableControl.Table = value.GetTable();
                this.m_TableControl.FillGrid();
            }
        }

        /// <summary>
        /// 在所选标高上放所选族类型的基础：表中留下的各行（第 0 行为表头）。
        /// </summary>
        private void button_OK_Click(object sender, System.EventArgs e)
        {
            FamilySymbol symbol = this.comboBox_Family.SelectedItem as FamilySymbol;
            if (this.m_Model == null || symbol == null || this.SelectedLevel == null)
            {
                MessageBox.Show("请选择标高和基础族类型！", this.Text);
                // button_OK carries DialogResult.OK, so resetting to None keeps the dialog open
                // after the warning.
                this.DialogResult = DialogResult.None;
                return;
            }
            List<FCBase> bases = new List<FCBase>();
            // Row 0 is the header, so data rows start at 1.
            for (int r = 1; r < this.m_grid.RowsCount; r++)
            {
                // Grid rows may have been deleted, so the grid index is not used; the cell's
                // RowIndex minus 1 picks the instance, e.g. RowIndex 3 gives Instances[2]. Rows
                // without a CADCell are skipped.
                CADCell cell = this.m_grid[r, 0]?.Model.FindModel(typeof(CADCell)) as CADCell;
                if (cell != null)
                    bases.Add(this.m_Model.Instances[cell.RowIndex - 1]);
            }
            this.m_Model.CreateFoundations(this.SelectedLevel, symbol, bases);
        }

        //选中的标高
        public Level SelectedLevel
        {
            // Returns null when no level satisfies IsSelectedLevel, which the OK handler treats as
            // no selection.
            get { return this.m_LevelList.Find(IsSelectedLevel); }
        }

        public TableTextControl TableControl
        {
            get { return this.m_TableControl; }
        }

        private void button_DelRow_Click(object sender, System.EventArgs e)
        {
            // Reuses the table control's own right-click delete command, addressed by its menu
            // item name.
            this.m_TableControl.ExecRightMenuItemCmd("ToolStripMenuItem_DelRow");
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_Level = new System.Windows.Forms.Label();
            this.comboBox_Level = new System.Windows.Forms.ComboBox();
            this.label_Family = new System.Windows.Forms.Label();
            this.comboBox_Family = new System.Windows.Forms.ComboBox();
            this.panel_Holder = new System.Windows.Forms.Panel();
            this.m_TableControl = new TableTextControl();
            this.button_DelRow = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.panel_Holder.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Level
            // 
            this.label_Level.Location = new System.Drawing.Point(12, 15);
            this.label_Level.Name = "label_Level";
            this.label_Level.Size = new System.Drawing.Size(60, 20);
            this.label_Level.Text = "标高:";
            // 
            // comboBox_Level
            // 
            this.comboBox_Level.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Level.Location = new System.Drawing.Point(78, 12);
            this.comboBox_Level.Name = "comboBox_Level";
            this.comboBox_Level.Size = new System.Drawing.Size(160, 20);
            // 
            // label_Family
            // 
            this.label_Family.Location = new System.Drawing.Point(250, 15);
            this.label_Family.Name = "label_Family";
            this.label_Family.Size = new System.Drawing.Size(50, 20);
            this.label_Family.Text = "族类型:";
            // 
            // comboBox_Family
            // 
            this.comboBox_Family.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Family.Location = new System.Drawing.Point(306, 12);
            this.comboBox_Family.Name = "comboBox_Family";
            this.comboBox_Family.Size = new System.Drawing.Size(166, 20);
            // 
            // panel_Holder
            // 
            this.panel_Holder.Controls.Add(this.m_TableControl);
            this.panel_Holder.Location = new System.Drawing.Point(12, 42);
            this.panel_Holder.Name = "panel_Holder";
            this.panel_Holder.Size = new System.Drawing.Size(460, 300);
            // 
            // m_TableControl
            // 
            this.m_TableControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TableControl.Name = "m_TableControl";
            // 
            // button_DelRow
            // 
            this.button_DelRow.Location = new System.Drawing.Point(12, 352);
            this.button_DelRow.Name = "button_DelRow";
            this.button_DelRow.Size = new System.Drawing.Size(75, 23);
            this.button_DelRow.Text = "删除行";
            this.button_DelRow.Click += new System.EventHandler(this.button_DelRow_Click);
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(316, 352);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.Text = "确定";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(397, 352);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.Text = "取消";
            // 
            // FormFoundationCreate
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(484, 387);
            this.Controls.Add(this.label_Level);
            this.Controls.Add(this.comboBox_Level);
            this.Controls.Add(this.label_Family);
            this.Controls.Add(this.comboBox_Family);
            this.Controls.Add(this.panel_Holder);
            this.Controls.Add(this.button_DelRow);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Name = "FormFoundationCreate";
            this.Text = "基础生成";
            this.panel_Holder.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
