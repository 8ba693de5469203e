using SourceGrid.Cells.Models;

namespace TorroTix
{
    /// <summary>
    /// The cell as a grid cell: Row is the zero-based row, Col the one-based column, and the grid
    /// cell carries this CADCell as its model.
    /// </summary>
    public partial class CADCell : IModel
    {
        private SourceGrid.Cells.Cell m_cell;

        public int Row
        {
            get { return this.RowIndex; }
        }

        public int Col
        {
            get { return this.ColIndex + 1; }
        }

        public int GetRowCountCur()
        {
            return this.RowSpan;
        }

        public int GetColCountCur()
        {
            return this.ColSpan;
        }

        //表格单元格(显示文字)
        public SourceGrid.Cells.ICell Cell
        {
            get
            {
                if (this.m_cell == null)
                {
                    this.m_cell = new SourceGrid.Cells.Cell(this.Text);
                    this.m_cell.View = SourceGrid.Cells.Views.Cell.Default;
                    this.m_cell.Model.AddModel(this);
                }
                return this.m_cell;
            }
        }

        //把单元格改成勾选框(已放进表格时,替换表格中 row 行 col 列的单元格)
        public void CreateCheckbox(int col, int row, bool bChecked)
        {
            SourceGrid.Grid grid = this.m_cell == null ? null : this.m_cell.DataGridView as SourceGrid.Grid;

            SourceGrid.Cells.CheckBox checkBox = new SourceGrid.Cells.CheckBox(null, bChecked);
            checkBox.View = SourceGrid.Cells.Views.Cell.Default;
            checkBox.Model.AddModel(this);
            this.m_cell = checkBox;

            if (grid != null)
                grid[row, col] = checkBox;
        }
    }

    /// <summary>
    /// A cell of an image column (ColumnType.ImageString).
    /// </summary>
    public class CADImageCell : CADCell
    {
    }
}
