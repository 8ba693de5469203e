using System.Collections.Generic;
using System.Linq;

namespace TorroTix
{
    /// <summary>
    /// The table as the grid shows it: a head with one item per column, and sub-tables whose cells
    /// stand in head item order.
    /// </summary>
    public partial class CADTable
    {
        //表头
        public CADTableHead TableHead { get; set; }

        //子表格
        public List<CADTable> Tables { get; } = new List<CADTable>();

        //子表格的单元格(按表头列的顺序)
        public List<CADCell> Cells
        {
            get { return this.TableCells; }
        }

        public CADCell this[int index]
        {
            get { return this.Cells[index]; }
        }

        //得到指定位置的单元格(表格及子表格中,没有时为 null)
        public CADCell GetCADCell(int rowindex, int colindex)
        {
            return this.TableCells.Concat(this.Tables.SelectMany(t => t.TableCells))
                       .FirstOrDefault(c => c != null && c.RowIndex == rowindex && c.ColIndex == colindex);
        }
    }

    /// <summary>
    /// The head view of a table, with one item per column.
    /// </summary>
    public class CADTableHead : SourceGrid.Cells.Views.ColumnHeader
    {
        public List<ColumnHeaderItem> Items { get; } = new List<ColumnHeaderItem>();
    }

    /// <summary>
    /// One column of a table head: whether the grid shows it, and what its cells hold.
    /// </summary>
    public class ColumnHeaderItem
    {
        public bool UseColumn { get; set; }

        public ColumnType ColumnType { get; set; }
    }

    public enum ColumnType
    {
        Empty,
        String,
        CheckBox,
        ImageString
    }
}
