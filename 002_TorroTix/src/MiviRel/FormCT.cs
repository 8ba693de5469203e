/*
 * Dialog for casing settings that lists the active document's levels by elevation and a grid of
 * casing sizes (DN, outer and inner diameter, length, Lv). The user can add or delete size rows,
 * and on OK the form parses everything into newCTSizeList, casingDN, sizeV, sizeH and isLink. The
 * caller builds it with a UIApplication and the stored size list, shows it, and should read those
 * fields only when the result is OK, since btnOk_Click closes with OK only after ReadData
 * succeeds.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using CalreRen;
using CalreRen.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MiviRel
{
    public partial class FormCT : System.Windows.Forms.Form
    {
        /// <summary>
        /// Size table passed in by the caller; it only seeds the grid and comboBox_DN, and grid
        /// edits are read into newCTSizeList instead.
        /// </summary>
        internal List<CTSize> ctSizeList { get; set; }
        internal List<CTSize> newCTSizeList { get; set; }
        /// <summary>
        /// Levels sorted by elevation; item i of comboBox_Level is the name of levelList[i].
        /// </summary>
        internal List<Level> levelList { get; set; }
        internal List<Reference> refList { get; set; }
        internal bool isLink { get; set; }
        /// <summary>
        /// sizeV and sizeH are parsed by ReadData from textBox_V and textBox_H.
        /// </summary>
        internal int sizeV { get; set; }
        internal int sizeH { get; set; }
        internal int casingDN { get; set; }
        UIApplication uiapp;
        FormResultTip tip;

        private IContainer components;
        public RadioButton radioButton_NowModel;
        public RadioButton radioButton_LinkModle;
        private GroupBoxRound groupBox2;
        private GroupBoxRound groupBox3;
        public System.Windows.Forms.ComboBox comboBox_Level;
        public RadioButton radioButton_Selcetlevel;
        public RadioButton NowLevel;
        public RadioButton checkZero;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBox_Save;
        private DataGridView dataGridView_Size;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.Button button_Delete;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private GroupBoxRound groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_H;
        private System.Windows.Forms.TextBox textBox_V;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_Number;
        private DataGridViewTextBoxColumn DN;
        private DataGridViewTextBoxColumn Out;
        private DataGridViewTextBoxColumn inner;
        private DataGridViewTextBoxColumn L;
        private DataGridViewTextBoxColumn Column_Lv;
        private System.Windows.Forms.ComboBox comboBox_DN;

        internal FormCT(UIApplication uiapp, List<CTSize> ctSizeList)
        {
            this.uiapp = uiapp;
            this.ctSizeList = ctSizeList;
            InitializeComponent();
            this.Text = "套管";
            this.DN.HeaderText = "DN";
            this.Out.HeaderText = "外径";
            this.inner.HeaderText = "内径";
            this.L.HeaderText = "长度";
            this.Column_Lv.HeaderText = "Lv";
            // The columns are created in InitializeComponent but attached to the grid only here,
            // before any row is added, so Rows.Add values land in the order DN, outer, inner, L,
            // Lv that ReadData reads back by cell index.
            this.dataGridView_Size.Columns.AddRange(new DataGridViewColumn[] { this.DN, this.Out, this.inner, this.L, this.Column_Lv });
            // Without this the grid shows an empty new-row, and ReadData, which walks every row,
            // would convert its null cells to 0 and append an all-zero size.
            this.dataGridView_Size.AllowUserToAddRows = false;
            this.radioButton_NowModel.Checked = true;
            this.NowLevel.Checked = true;
            this.levelList = new FilteredElementCollector(uiapp.ActiveUIDocument.Document).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
            foreach (Level level in levelList)
                this.comboBox_Level.Items.Add(level.Name);
            if (this.comboBox_Level.Items.Count > 0)
                this.comboBox_Level.SelectedIndex = 0;
            foreach (CTSize size in ctSizeList)
            {
                this.dataGridView_Size.Rows.Add(size.DN, size.outDiame, size.innerDiame, size.L, size.Lv);
                this.comboBox_DN.Items.Add(size.DN);
            }
            if (this.comboBox_DN.Items.Count > 0)
                this.comboBox_DN.SelectedIndex = 0;
            // Defaults of 0 let ReadData parse these boxes when the user leaves them untouched; an
            // empty box would throw FormatException.
            this.textBox_H.Text = "0";
            this.textBox_V.Text = "0";
            // Click handlers are wired here rather than in InitializeComponent.
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
        }

        /// <summary>
        /// 表格与界面的值写入newCTSizeList、casingDN、sizeV、sizeH、isLink，输入有误时提示并返回false
        /// </summary>
        internal bool ReadData()
        {
            try
            {
                // A new list on each call keeps repeated OK clicks from stacking rows; if a cell
                // fails to parse midway, the list keeps only the rows read before it and the later
                // fields keep their previous values.
                newCTSizeList = new List<CTSize>();
                foreach (DataGridViewRow row in dataGridView_Size.Rows)
                {
                    // Cells hold numbers when filled by code and strings once edited; Convert
                    // handles both, e.g. an edited "50" gives DN 50, while "50.5" in the DN column
                    // throws FormatException.
                    newCTSizeList.Add(new CTSize
                    {
                        DN = System.Convert.ToInt32(row.Cells[0].Value),
                        outDiame = System.Convert.ToDouble(row.Cells[1].Value),
                        innerDiame = System.Convert.ToDouble(row.Cells[2].Value),
                        L = System.Convert.ToDouble(row.Cells[3].Value),
                        Lv = System.Convert.ToDouble(row.Cells[4].Value)
                    });
                }
                // comboBox_DN is filled once from the passed-in list, so DN rows added in the grid
                // do not appear in it; its text is parsed, so a typed value is accepted as well as
                // a picked one.
                casingDN = System.Convert.ToInt32(comboBox_DN.Text);
                sizeV = System.Convert.ToInt32(textBox_V.Text);
                sizeH = System.Convert.ToInt32(textBox_H.Text);
                isLink = radioButton_LinkModle.Checked;
            }
            catch (System.FormatException)
            {
                // Only FormatException is caught; returning false stops btnOk_Click before it sets
                // DialogResult, so the dialog stays open for correction.
                MessageBox.Show("请输入正确的数值");
                return false;
            }
            return true;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (!ReadData())
                return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // On Cancel the output fields may be unset or stale, so the caller should not read
            // them.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void button_Add_Click(object sender, System.EventArgs e)
        {
            // A new row starts as five zeros, which ReadData accepts as a size unless the user
            // edits it.
            this.dataGridView_Size.Rows.Add(0, 0, 0, 0, 0);
        }

        private void button_Delete_Click(object sender, System.EventArgs e)
        {
            // Only rows selected as whole rows are removed; selecting a single cell leaves its row
            // in place.
            foreach (DataGridViewRow row in this.dataGridView_Size.SelectedRows)
                this.dataGridView_Size.Rows.Remove(row);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places controls at fixed pixel positions in three 140-wide columns at x 10, 160 and 310;
        /// the grid columns are created here but attached in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radioButton_NowModel = new RadioButton();
            this.radioButton_LinkModle = new RadioButton();
            this.groupBox2 = new GroupBoxRound();
            this.groupBox3 = new GroupBoxRound();
            this.comboBox_Level = new System.Windows.Forms.ComboBox();
            this.radioButton_Selcetlevel = new RadioButton();
            this.NowLevel = new RadioButton();
            this.checkZero = new RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBox_Save = new System.Windows.Forms.CheckBox();
            this.dataGridView_Size = new DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.button_Add = new System.Windows.Forms.Button();
            this.button_Delete = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1 = new GroupBoxRound();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_H = new System.Windows.Forms.TextBox();
            this.textBox_V = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_Number = new System.Windows.Forms.TextBox();
            this.DN = new DataGridViewTextBoxColumn();
            this.Out = new DataGridViewTextBoxColumn();
            this.inner = new DataGridViewTextBoxColumn();
            this.L = new DataGridViewTextBoxColumn();
            this.Column_Lv = new DataGridViewTextBoxColumn();
            this.comboBox_DN = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            this.radioButton_NowModel.Location = new System.Drawing.Point(10, 20);
            this.radioButton_NowModel.Size = new System.Drawing.Size(140, 23);
            this.radioButton_NowModel.Text = "当前模型";
            this.radioButton_LinkModle.Location = new System.Drawing.Point(160, 20);
            this.radioButton_LinkModle.Size = new System.Drawing.Size(140, 23);
            this.radioButton_LinkModle.Text = "链接模型";
            this.groupBox2.Controls.Add(this.radioButton_NowModel);
            this.groupBox2.Controls.Add(this.radioButton_LinkModle);
            this.groupBox2.Text = "管线所在模型";
            this.groupBox2.Location = new System.Drawing.Point(10, 10);
            this.groupBox2.Size = new System.Drawing.Size(470, 58);
            this.comboBox_Level.Location = new System.Drawing.Point(10, 20);
            this.comboBox_Level.Size = new System.Drawing.Size(140, 23);
            this.radioButton_Selcetlevel.Location = new System.Drawing.Point(160, 20);
            this.radioButton_Selcetlevel.Size = new System.Drawing.Size(140, 23);
            this.radioButton_Selcetlevel.Text = "指定标高";
            this.NowLevel.Location = new System.Drawing.Point(310, 20);
            this.NowLevel.Size = new System.Drawing.Size(140, 23);
            this.NowLevel.Text = "当前标高";
            this.checkZero.Location = new System.Drawing.Point(10, 48);
            this.checkZero.Size = new System.Drawing.Size(140, 23);
            this.checkZero.Text = "相对0标高";
            this.label5.Location = new System.Drawing.Point(160, 48);
            this.label5.Size = new System.Drawing.Size(140, 23);
            this.label5.Text = "标高";
            this.groupBox3.Controls.Add(this.comboBox_Level);
            this.groupBox3.Controls.Add(this.radioButton_Selcetlevel);
            this.groupBox3.Controls.Add(this.NowLevel);
            this.groupBox3.Controls.Add(this.checkZero);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Text = "标高";
            this.groupBox3.Location = new System.Drawing.Point(10, 74);
            this.groupBox3.Size = new System.Drawing.Size(470, 86);
            this.checkBox_Save.Location = new System.Drawing.Point(10, 166);
            this.checkBox_Save.Size = new System.Drawing.Size(140, 23);
            this.checkBox_Save.Text = "保存尺寸表";
            this.dataGridView_Size.Location = new System.Drawing.Point(10, 194);
            this.dataGridView_Size.Size = new System.Drawing.Size(440, 150);
            this.btnOk.Location = new System.Drawing.Point(10, 350);
            this.btnOk.Size = new System.Drawing.Size(140, 23);
            this.btnOk.Text = "确定";
            this.btnCancel.Location = new System.Drawing.Point(160, 350);
            this.btnCancel.Size = new System.Drawing.Size(140, 23);
            this.btnCancel.Text = "取消";
            this.button_Add.Location = new System.Drawing.Point(310, 350);
            this.button_Add.Size = new System.Drawing.Size(140, 23);
            this.button_Add.Text = "添加";
            this.button_Delete.Location = new System.Drawing.Point(10, 378);
            this.button_Delete.Size = new System.Drawing.Size(140, 23);
            this.button_Delete.Text = "删除";
            this.button1.Location = new System.Drawing.Point(160, 378);
            this.button1.Size = new System.Drawing.Size(140, 23);
            this.button1.Text = "button1";
            this.button2.Location = new System.Drawing.Point(310, 378);
            this.button2.Size = new System.Drawing.Size(140, 23);
            this.button2.Text = "button2";
            this.label3.Location = new System.Drawing.Point(10, 20);
            this.label3.Size = new System.Drawing.Size(140, 23);
            this.label3.Text = "水平";
            this.textBox_H.Location = new System.Drawing.Point(160, 20);
            this.textBox_H.Size = new System.Drawing.Size(140, 23);
            this.textBox_V.Location = new System.Drawing.Point(310, 20);
            this.textBox_V.Size = new System.Drawing.Size(140, 23);
            this.label2.Location = new System.Drawing.Point(10, 48);
            this.label2.Size = new System.Drawing.Size(140, 23);
            this.label2.Text = "竖向";
            this.label1.Location = new System.Drawing.Point(160, 48);
            this.label1.Size = new System.Drawing.Size(140, 23);
            this.label1.Text = "编号";
            this.textBox_Number.Location = new System.Drawing.Point(310, 48);
            this.textBox_Number.Size = new System.Drawing.Size(140, 23);
            this.comboBox_DN.Location = new System.Drawing.Point(10, 76);
            this.comboBox_DN.Size = new System.Drawing.Size(140, 23);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBox_H);
            this.groupBox1.Controls.Add(this.textBox_V);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBox_Number);
            this.groupBox1.Controls.Add(this.comboBox_DN);
            this.groupBox1.Text = "套管尺寸";
            this.groupBox1.Location = new System.Drawing.Point(10, 406);
            this.groupBox1.Size = new System.Drawing.Size(470, 114);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.checkBox_Save);
            this.Controls.Add(this.dataGridView_Size);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.button_Add);
            this.Controls.Add(this.button_Delete);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox1);
            this.ClientSize = new System.Drawing.Size(490, 536);
            this.ResumeLayout(false);
        }
    }
}
