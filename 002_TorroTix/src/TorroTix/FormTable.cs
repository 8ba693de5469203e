/*
 * Shows a table read from a CAD drawing in a read-only grid. ShowTable rebuilds columns and rows
 * from a CADTable and keeps it in m_table, which the Table property exposes. The pick button reads
 * a new table from the active view through ModalLessEventWrap and replaces the grid only when a
 * table is found. A cancelled pick leaves the current table in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 图纸排版 / 户型表（非模态）：框选视图中 CAD 图纸里的表格，读出后按行列列在表中（合并的单元格已拆分）。
    /// </summary>
    public class FormTable : System.Windows.Forms.Form
    {
        private UIApplication m_uiapp;
        /// <summary>
        /// The table currently displayed; null after ShowTable(null).
        /// </summary>
        private CADTable m_table;

        private DataGridView dataGridView_Table;
        private Button button_Pick;
        private Button button_Close;

        public FormTable(UIApplication uiapp, CADTable table)
        {
            InitializeComponent();
            m_uiapp = uiapp;
            ShowTable(table);
        }

        public CADTable Table
        {
            get { return m_table; }
        }

        /// <summary>
        /// 在表中列出 CAD 表格；null 时清空。
        /// </summary>
        public void ShowTable(CADTable table)
        {
            m_table = table;
            // Rows are cleared before columns, and both are cleared before the null check, so a
            // null table leaves an empty grid.
            dataGridView_Table.Rows.Clear();
            dataGridView_Table.Columns.Clear();
            if (table == null)
            {
                return;
            }
            for (int c = 0; c < table.ColCount; c++)
            {
                // Headers are one-based, e.g. column index 0 is headed "1".
                dataGridView_Table.Columns.Add("col" + c, (c + 1).ToString());
            }
            for (int r = 0; r < table.RowCount; r++)
            {
                object[] values = new object[table.ColCount];
                for (int c = 0; c < table.ColCount; c++)
                {
                    // Each grid cell gets GetCell(r, c).Text for its row and column.
                    values[c] = table.GetCell(r, c).Text;
                }
                dataGridView_Table.Rows.Add(values);
            }
        }

        private void button_Pick_Click(object sender, EventArgs e)
        {
            // The read runs inside the delegate handed to ModalLessEventWrap.ExecuteStandBy rather
            // than directly in the click handler.
            new ModalLessEventWrap(this).ExecuteStandBy(delegate (UIApplication app)
            {
                try
                {
                    CADTable table = CADTable.GetTableData(m_uiapp.ActiveUIDocument.Document.ActiveView);
                    // A null result keeps the previously shown table.
                    if (table != null)
                    {
                        ShowTable(table);
                    }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                }
            });
        }

        /// <summary>
        /// Only closes the form; the last table stays readable through Table until the form is
        /// gone.
        /// </summary>
        private void button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            dataGridView_Table = new DataGridView { Location = new Point(12, 12), Size = new Size(460, 300), AllowUserToAddRows = false, ReadOnly = true };
            button_Pick = new Button { Text = "框选表格", Location = new Point(300, 325) };
            button_Close = new Button { Text = "关闭", Location = new Point(390, 325) };
            button_Pick.Click += button_Pick_Click;
            button_Close.Click += button_Close_Click;
            Controls.AddRange(new System.Windows.Forms.Control[] { dataGridView_Table, button_Pick, button_Close });
            ClientSize = new Size(485, 360);
            Name = "平面图排版";
            Text = "CAD表格";
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
