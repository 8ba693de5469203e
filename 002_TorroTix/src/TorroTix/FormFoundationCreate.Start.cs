using Autodesk.Revit.DB;
using System.Linq;

namespace TorroTix
{
    /// <summary>
    /// The dialog's start: the document's levels in the level box, and the table control that
    /// shows the drawing's table, whose selected rows the delete button removes.
    /// </summary>
    public partial class FormFoundationCreate
    {
        public FormFoundationCreate(Document doc, int nType)
        {
            this.m_doc = doc;
            this.m_nType = nType;
            InitializeComponent();
            this.m_grid = this.m_TableControl.Grid;

            this.m_LevelList = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(lv => lv.Elevation).ToList();
            foreach (Level lv in this.m_LevelList)
            {
                this.comboBox_Level.Items.Add(lv.Name);
            }
            if (this.comboBox_Level.Items.Count > 0)
                this.comboBox_Level.SelectedIndex = 0;
        }

        //选中的标高
        public Level SelectedLevel
        {
            get { return this.m_LevelList.Find(IsSelectedLevel); }
        }

        public TableTextControl TableControl
        {
            get { return this.m_TableControl; }
        }

        private void button_DelRow_Click(object sender, System.EventArgs e)
        {
            this.m_TableControl.ExecRightMenuItemCmd("ToolStripMenuItem_DelRow");
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_Level = new System.Windows.Forms.Label();
            this.comboBox_Level = new System.Windows.Forms.ComboBox();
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
