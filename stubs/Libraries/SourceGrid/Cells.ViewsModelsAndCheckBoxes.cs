// Replaces SourceGrid (4.x, not served by any registry) and its DevAge drawing types: cell views, checkbox cells, cell models and controllers, redim, removal and selection, handing on to WinForms DataGridView.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SourceGrid
{
    /// <summary>Selection by cell or by whole row: DataGridView's selection modes.</summary>
    public static class GridSelectionMode
    {
        public const DataGridViewSelectionMode Cell = DataGridViewSelectionMode.CellSelect;
        public const DataGridViewSelectionMode Row = DataGridViewSelectionMode.FullRowSelect;
    }

    public partial class Grid
    {
        /// <summary>The number of columns.</summary>
        public int ColumnsCount => ColumnCount;

        /// <summary>Gives the grid the number of rows and columns.</summary>
        public void Redim(int rows, int cols)
        {
            AllowUserToAddRows = false;
            ColumnCount = cols;
            RowCount = rows;
        }

        /// <summary>The cell at a row and a column, null where none is set.</summary>
        public Cells.ICell GetCell(int row, int column) => this[row, column];

        /// <summary>A click on a cell: a checkbox turns over first, then the cell's controllers hear it.</summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            Cells.Cell cell = this[e.RowIndex, e.ColumnIndex] as Cells.Cell;
            if (cell == null)
                return;
            if (cell is Cells.CheckBox box)
                box.Checked = box.Checked != true;
            foreach (var c in cell.Controllers.ToList())
                c.OnClick(new CellContext(this, new Position(e.RowIndex, e.ColumnIndex)), e);
        }
    }

    /// <summary>Removal by index on the grid's rows and columns.</summary>
    public static class GridCollectionsExtensions
    {
        public static void Remove(this DataGridViewRowCollection rows, int index) => rows.RemoveAt(index);

        public static void Remove(this DataGridViewColumnCollection columns, int index) => columns.RemoveAt(index);
    }

    /// <summary>A row of the grid.</summary>
    public partial class RowInfo
    {
        protected readonly DataGridViewRow row;

        public RowInfo(DataGridViewRow row) { this.row = row; }

        /// <summary>The row's current index.</summary>
        public int Index => row.Index;

        public int Height
        {
            get { return row.Height; }
            set { row.Height = value; }
        }

        public static implicit operator RowInfo(DataGridViewRow row) => new RowInfo(row);
    }

    public partial class GridRow : RowInfo
    {
        public GridRow(DataGridViewRow row) : base(row) { }

        public static implicit operator GridRow(DataGridViewRow row) => new GridRow(row);
    }

    public partial class SelectionBase
    {
        public void SelectRow(int row, bool select) => grid.Rows[row].Selected = select;

        /// <summary>Clears the selection.</summary>
        public void ResetSelection(bool mantainFocus) => grid.ClearSelection();

        /// <summary>Makes the cell at the position the current one.</summary>
        public bool Focus(Position position, bool resetSelection)
        {
            if (resetSelection)
                grid.ClearSelection();
            grid.CurrentCell = grid.Rows[position.Row].Cells[position.Column];
            return grid.CurrentCell != null;
        }
    }

    public partial class CellContext
    {
        public Cells.ICell Cell => Grid[Position.Row, Position.Column];
    }
}

namespace SourceGrid.Cells
{
    public partial interface ICell
    {
        Views.IView View { get; set; }
        Models.ModelContainer Model { get; }
        void AddController(Controllers.ControllerBase controller);
    }

    public partial class Cell
    {
        private Models.ModelContainer model;
        private readonly List<Controllers.ControllerBase> controllers = new List<Controllers.ControllerBase>();

        Views.IView ICell.View
        {
            get { return View; }
            set { View = (Views.Cell)value; }
        }

        /// <summary>The models that hold the cell's data.</summary>
        public Models.ModelContainer Model => model ?? (model = new Models.ModelContainer());

        public IList<Controllers.ControllerBase> Controllers => controllers;

        public void AddController(Controllers.ControllerBase controller) => controllers.Add(controller);
    }

    /// <summary>A cell holding a checked state.</summary>
    public partial class CheckBox : Cell
    {
        public CheckBox(string caption, bool? checkValue) : base(checkValue) { }

        public bool? Checked
        {
            get { return Value as bool?; }
            set { Value = value; }
        }
    }
}

namespace SourceGrid.Cells.Models
{
    /// <summary>A piece of a cell's data.</summary>
    public partial interface IModel
    {
    }

    /// <summary>The models of a cell.</summary>
    public partial class ModelContainer
    {
        private readonly List<IModel> models = new List<IModel>();

        public void AddModel(IModel model) => models.Add(model);

        /// <summary>The first model of the type, or null.</summary>
        public IModel FindModel(Type modelType) => models.FirstOrDefault(m => modelType.IsInstanceOfType(m));
    }
}

namespace SourceGrid.Cells.Views
{
    /// <summary>How a cell is drawn.</summary>
    public partial interface IView
    {
    }

    public partial class Cell : IView
    {
        /// <summary>The view cells take when none is given.</summary>
        public static readonly Cell Default = new Cell();

        public Color ForeColor { get; set; }
        public DevAge.Drawing.RectangleBorder Border { get; set; }
        public DevAge.Drawing.ContentAlignment TextAlignment { get; set; }
        public DevAge.Drawing.VisualElements.IVisualElement Background { get; set; }
    }

    /// <summary>The view of a column header.</summary>
    public partial class ColumnHeader : Cell
    {
        public ColumnHeader()
        {
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ControlText;
        }

        public DevAge.Drawing.VisualElements.ISortIndicator ElementSort { get; set; }
    }
}

namespace DevAge.Drawing
{
    public enum GradientStyle
    {
        None,
        TopToBottom,
        LeftToRight
    }

    public enum ContentAlignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public partial struct BorderLine
    {
        public BorderLine(Color color, int width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; }
        public int Width { get; }
    }

    /// <summary>The four lines round a cell: one for the top and bottom, one for the sides.</summary>
    public partial struct RectangleBorder
    {
        public RectangleBorder(BorderLine horizontal, BorderLine vertical)
        {
            Top = Bottom = horizontal;
            Left = Right = vertical;
        }

        public BorderLine Top { get; }
        public BorderLine Bottom { get; }
        public BorderLine Left { get; }
        public BorderLine Right { get; }
    }
}

namespace DevAge.Drawing.VisualElements
{
    public partial interface IVisualElement
    {
    }

    public partial interface ISortIndicator : IVisualElement
    {
    }

    /// <summary>The background of a column header.</summary>
    public partial class ColumnHeader : IVisualElement
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public GradientStyle GradientStyle { get; set; }
        public RectangleBorder Border { get; set; }
    }
}
