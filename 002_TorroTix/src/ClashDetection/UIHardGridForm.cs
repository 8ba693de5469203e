/*
 * Shows hard clash results in a grid that the constructor registers as DTL.hardgrid, where the
 * clash check paints its rows. The export button opens a save dialog, and confirming a path writes
 * the grid to an .xlsx file. A double click reads the row's two element ids by column header,
 * selects them in DTL.uidoc and raises DTL.showhardview.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ClashDetection
{
    /// <summary>
    /// Modeless form for hard clash results: the grid, Excel export, and a double click on a row
    /// that shows the clashing pair in the clash 3D view.
    /// </summary>
    public class UIHardGridForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        public SourceGrid.Grid grid;
        private System.Windows.Forms.Button hardoutput;
        private System.Windows.Forms.SaveFileDialog ExcelSaveFileDialog;

        /// <summary>
        /// The grid of the last hard grid form made is DTL.hardgrid, where the hard clash check
        /// paints its results.
        /// </summary>
        public UIHardGridForm()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the grid; before it, null would
            // be stored. Each newly made form replaces the grid kept by an earlier one.
            DTL.hardgrid = this.grid;
        }

        private void hardoutput_Click(object sender, EventArgs e)
        {
            this.ExcelSaveFileDialog.ShowDialog();
        }

        private void ExcelSaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // FileOk fires only after the user confirms a path, so cancelling the dialog writes
            // nothing.
            ExportExcel(this.ExcelSaveFileDialog.FileName);
        }

        /// <summary>
        /// 导出: writes the grid, header row first, to the sheet "Grid1" of a new workbook; an
        /// existing file is replaced.
        /// </summary>
        public void ExportExcel(string path)
        {
            // Deleting first gives the package an empty workbook, so adding the sheet "Grid1"
            // cannot meet a sheet of that name already there.
            if (File.Exists(path))
                File.Delete(path);
            using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new FileInfo(path)))
            {
                OfficeOpenXml.ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Grid1");
                for (int c = 0; c < this.grid.Columns.Count; c++)
                {
                    sheet.Cells[1, c + 1].Value = this.grid.Columns[c].HeaderText;
                    for (int r = 0; r < this.grid.Rows.Count; r++)
                    {
                        // Excel cells are 1-based, and row 1 holds the headers, so grid row r,
                        // column c lands at (r+2, c+1): grid cell (0, 2) goes to sheet cell (2,
                        // 3). An empty cell is written as null.
                        sheet.Cells[r + 2, c + 1].Value = this.grid.Rows[r].Cells[c].Value?.ToString();
                    }
                }
                package.Save();
            }
        }

        /// <summary>
        /// Selects the row's two elements (columns 参考图元Id and 待测图元Id) in the entry document
        /// and raises DTL.showhardview, whose handler picks them and shows them in the clash view.
        /// </summary>
        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            DTL.GridRow = e.RowIndex;
            List<ElementId> ids = new List<ElementId>();
            foreach (DataGridViewColumn column in this.grid.Columns)
            {
                int id;
                // Columns are matched by header text, not position, so this also works for grids
                // read back from an exported file; a cell that is not a number is skipped.
                if ((column.HeaderText == "参考图元Id" || column.HeaderText == "待测图元Id")
                    && int.TryParse(this.grid.Rows[e.RowIndex].Cells[column.Index].Value?.ToString(), out id))
                    ids.Add(new ElementId(id));
            }
            // DTL.GridRow is set and the event raised even when no id was parsed.
            if (DTL.uidoc != null && ids.Count > 0)
                DTL.uidoc.Selection.SetElementIds(ids);
            DTL.showhardview?.Raise();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grid = new SourceGrid.Grid();
            this.hardoutput = new System.Windows.Forms.Button();
            this.ExcelSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            //
            // grid
            //
            this.grid.AllowUserToAddRows = false;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.Location = new System.Drawing.Point(12, 12);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.Size = new System.Drawing.Size(760, 400);
            this.grid.TabIndex = 0;
            this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
            //
            // hardoutput
            //
            this.hardoutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.hardoutput.Location = new System.Drawing.Point(692, 420);
            this.hardoutput.Name = "hardoutput";
            this.hardoutput.Size = new System.Drawing.Size(80, 25);
            this.hardoutput.TabIndex = 1;
            this.hardoutput.Text = "导出";
            this.hardoutput.Click += new System.EventHandler(this.hardoutput_Click);
            //
            // ExcelSaveFileDialog
            //
            this.ExcelSaveFileDialog.Filter = "Excel文件|*.xlsx";
            this.ExcelSaveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.ExcelSaveFileDialog_FileOk);
            //
            // UIHardGridForm
            //
            this.ClientSize = new System.Drawing.Size(784, 455);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.hardoutput);
            this.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "UIHardGridForm";
            this.Text = "硬碰撞结果";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
