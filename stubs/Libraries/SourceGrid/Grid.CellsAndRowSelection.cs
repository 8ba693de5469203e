// Replaces SourceGrid (not served by any registry): cells addressed [row, column], row selection, row controllers and the selected-rows list, handing on to WinForms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SourceGrid
{
    public partial class Grid
    {
        private ControllerContainer controller;
        private ArrayList selectedRows;

        /// <summary>The cell at a row and a column (SourceGrid's order; DataGridView's is column, row).</summary>
        public new Cells.ICell this[int row, int column]
        {
            get { return base[column, row] as Cells.ICell; }
            set { base[column, row] = (DataGridViewCell)value; }
        }

        /// <summary>The number of rows, without DataGridView's row for new entries.</summary>
        public int RowsCount => Rows.Count - (AllowUserToAddRows && Rows.Count > 0 ? 1 : 0);

        /// <summary>The row controllers; each gets the grid's clicks and double-clicks.</summary>
        public ControllerContainer Controller => controller ?? (controller = new ControllerContainer(this));

        public SelectionBase Selection => new SelectionBase(this);

        /// <summary>What callers collect from the selected rows (one entry per row).</summary>
        public new ArrayList SelectedRows => selectedRows ?? (selectedRows = new ArrayList());
    }

    /// <summary>The rows of the grid that hold a selected cell.</summary>
    public partial class SelectionBase
    {
        private readonly Grid grid;

        public SelectionBase(Grid grid) { this.grid = grid; }

        private IEnumerable<int> Rows =>
            grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)
                .Concat(grid.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => r.Index))
                .Where(r => r >= 0).Distinct().OrderBy(r => r);

        public RangeRegion GetSelectionRegion() => new RangeRegion(Rows.ToArray());

        public bool IsEmpty() => !Rows.Any();

        public bool IsSelectedRow(int row) => Rows.Contains(row);
    }

    /// <summary>A set of grid rows.</summary>
    public partial class RangeRegion
    {
        private readonly int[] rows;

        public RangeRegion(int[] rows) { this.rows = rows; }

        public int[] GetRowsIndex() => rows;
    }

    /// <summary>A cell's grid and position, handed to the controllers.</summary>
    public partial class CellContext
    {
        public CellContext(Grid grid, Position position)
        {
            Grid = grid;
            Position = position;
        }

        public Grid Grid { get; }
        public Position Position { get; }
        public object Value => Grid[Position.Row, Position.Column]?.Value;
    }

    public partial struct Position
    {
        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }
    }

    /// <summary>Hands the grid's cell clicks and double-clicks on to the added controllers.</summary>
    public partial class ControllerContainer
    {
        private readonly List<Cells.Controllers.RowSelector> controllers = new List<Cells.Controllers.RowSelector>();

        public ControllerContainer(Grid grid)
        {
            grid.CellClick += (s, e) => { foreach (var c in controllers.ToList()) c.OnClick(new CellContext(grid, new Position(e.RowIndex, e.ColumnIndex)), e); };
            grid.CellDoubleClick += (s, e) => { foreach (var c in controllers.ToList()) c.OnDoubleClick(new CellContext(grid, new Position(e.RowIndex, e.ColumnIndex)), e); };
        }

        public void AddController(Cells.Controllers.RowSelector controller) => controllers.Add(controller);
    }
}

namespace SourceGrid.Cells
{
    /// <summary>A grid cell: a value shown in the grid.</summary>
    public partial interface ICell
    {
        object Value { get; set; }
    }

    /// <summary>A text cell holding a value.</summary>
    public partial class Cell : DataGridViewTextBoxCell, ICell
    {
        private Views.Cell view;

        public Cell(object value) { Value = value; }

        /// <summary>How the cell is drawn; its back colour goes to the cell's style.</summary>
        public Views.Cell View
        {
            get { return view; }
            set { view = value; Style.BackColor = value.BackColor; }
        }

        public override object Clone()
        {
            var cell = (Cell)base.Clone();
            cell.Value = Value;
            cell.view = view;
            return cell;
        }
    }
}

namespace SourceGrid.Cells.Views
{
    public partial class Cell
    {
        public System.Drawing.Color BackColor { get; set; }
    }
}

namespace SourceGrid.Cells.Controllers
{
    /// <summary>A controller that hears a row's cell clicks and double-clicks.</summary>
    public partial class RowSelector
    {
        public virtual void OnClick(CellContext sender, EventArgs e) { }
        public virtual void OnDoubleClick(CellContext sender, EventArgs e) { }
    }
}

namespace SourceGrid
{
    public partial class Grid
    {
        /// <summary>The tip shown over the grid: DataGridView shows cell tips, so each cell gets it.</summary>
        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value;
                foreach (DataGridViewRow row in Rows)
                    foreach (DataGridViewCell cell in row.Cells)
                        cell.ToolTipText = value;
            }
        }

        private string toolTipText;
    }
}
