/*
 * Tests that build a CAD table from column types and rows of text, load it into the grid control
 * and check how the grid is sized, merged, styled, selected and edited. Each test builds a table
 * with Table, then calls Control, which sets Table and only then calls FillGrid, because FillGrid
 * reads the table to size and fill the grid. After that a test may call MergeGrid, SetGridStyles,
 * ChangeColToCheckBox, SelectGridRow or a menu command. The foundation dialog test also opens a
 * document from a data file and works on the dialog's own table control.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using SourceGrid;
using TorroTix;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class CadTableGridTests
    {
        /// <summary>
        /// Resolves to a data/CadTables folder beside the built test assembly, so the data files
        /// must be copied next to the output.
        /// </summary>
        private static string DataFile(string name)
            => Path.Combine(Path.GetDirectoryName(typeof(CadTableGridTests).Assembly.Location), "data", "CadTables", name);

        // A table whose head has the given column types, and one sub-table per row of texts
        // (row r of the grid holds texts[r]).
        private static CADTable Table(ColumnType[] types, params string[][] texts)
        {
            // Every column type becomes a used header item. Each cell of sub-table r gets RowIndex
            // r, its position c as ColIndex, and spans of 1: for two rows of two texts, the cells
            // sit at (0,0), (0,1), (1,0) and (1,1).
            var table = new CADTable { TableHead = new CADTableHead() };
            foreach (var type in types)
                table.TableHead.Items.Add(new ColumnHeaderItem { UseColumn = true, ColumnType = type });
            for (int r = 0; r < texts.Length; r++)
            {
                var sub = new CADTable();
                for (int c = 0; c < texts[r].Length; c++)
                    sub.TableCells.Add(new CADCell { RowIndex = r, ColIndex = c, RowSpan = 1, ColSpan = 1, Text = texts[r][c] });
                table.Tables.Add(sub);
            }
            return table;
        }

        private static TableTextControl Control(CADTable table)
        {
            // Table has to be set before FillGrid runs.
            var control = new TableTextControl { Table = table };
            control.FillGrid();
            return control;
        }

        /// <summary>
        /// Two text columns, shared by the tests that need no checkbox or extra column.
        /// </summary>
        private static readonly ColumnType[] TwoText = { ColumnType.String, ColumnType.String };

        // --- the foundation dialog: the document's levels, the table shown, rows deleted ---

        [Fact]
        public void FoundationDialogListsTheLevelsAndDeletesTheSelectedTableRows()
        {
            var doc = new RevitApplication().OpenDocumentFile(DataFile("levels.json"));
            using (var form = new FormFoundationCreate(doc, 1))
            {
                Assert.Equal("Level 1", form.SelectedLevel.Name);
                var control = form.TableControl;
                // Row 0 holds the header texts, row 1 holds J1 and row 2 holds J2.
                control.Table = Table(TwoText, new[] { "编号", "尺寸" }, new[] { "J1", "1200" }, new[] { "J2", "1500" });
                control.FillGrid();
                // Row 1 (J1) is selected, then the delete-row command is run by its menu item
                // name.
                control.SelectGridRow(1);
                control.ExecRightMenuItemCmd("ToolStripMenuItem_DelRow");
                Assert.Equal(3, control.Grid.RowsCount); // rows 0..2 and the one Redim adds

                // After J1 is removed, J2 has moved up from row 2 to row 1.
                Assert.Equal("J2", control.Grid[1, 0].Value);
            }
        }

        // --- filling and merging the grid ---

        [Fact]
        public void FillGridSizesFromTheCellsAndPlacesEachAtItsRowAndColumn()
        {
            var table = Table(TwoText, new[] { "编号", "尺寸" }, new[] { "J1", "1200" });
            // The "1200" cell now reaches down to row 2, so the grid must be tall enough for a row
            // that no sub-table fills.
            table.Tables[1].TableCells[1].RowSpan = 2;
            var grid = Control(table).Grid;
            Assert.Equal(4, grid.RowsCount); // row 1 + span 2, plus one
            Assert.Equal(2, grid.ColumnsCount);
            Assert.Equal("1200", grid[1, 1].Value);
            // The grid cell's model carries the very CADCell object from the table, not a copy of
            // its text.
            Assert.Same(table.Tables[1].TableCells[1], grid[1, 1].Model.FindModel(typeof(CADCell)));
            // No sub-table has cells at row 2, so that position holds no cell even though the grid
            // has the row.
            Assert.Null(grid.GetCell(2, 0));
        }

        [Fact]
        public void MergeGridDropsEmptyRowsAndColumnsAndTheColumnsASpanCovers()
        {
            var table = Table(new[] { ColumnType.String, ColumnType.String, ColumnType.String },
                new[] { "编号", "尺寸", null }, new[] { "J1", "1200", "800" });
            table.Tables[0].TableCells[2] = null;        // nothing in header row 0 of column 2
            table.Tables[0].TableCells[0].ColSpan = 2;   // the first header covers two columns
            // FillGrid makes three columns and three rows here, the last row empty.
            var control = Control(table);
            control.MergeGrid();
            // Only column 0 remains: column 1 lies under the two-column header span, and column 2
            // has no header cell.
            Assert.Equal(1, control.Grid.ColumnsCount);
            // Of the three rows, the empty last one is dropped, which leaves the header and J1.
            Assert.Equal(2, control.Grid.RowsCount);
        }

        [Fact]
        public void MergeGridDropsEveryColumnAndRowAWideSpanCovers()
        {
            var table = Table(new[] { ColumnType.String, ColumnType.String, ColumnType.String, ColumnType.String },
                new[] { "编号", "宽", "高", "备注" }, new[] { "J1", "1", "2", "a" }, new[] { "J2", "3", "4", "b" }, new[] { "J3", "5", "6", "c" }, new[] { "J4", "7", "8", "d" });
            table.Tables[0].TableCells[0].ColSpan = 3;   // the first header covers three columns
            table.Tables[1].TableCells[0].RowSpan = 3;   // J1 covers three rows
            // FillGrid makes four columns and six rows: header, J1 to J4, and one empty row.
            var control = Control(table);
            control.MergeGrid();
            var grid = control.Grid;
            // The three-column header span drops columns 1 and 2, which leaves 编号 and 备注.
            Assert.Equal(new object[] { "编号", "备注" }, new[] { grid[0, 0].Value, grid[0, 1].Value });
            // J1's three-row span covers rows 1 to 3, so the J2 and J3 rows go and J4 moves up to
            // row 2.
            Assert.Equal(new object[] { "编号", "J1", "J4" }, new[] { grid[0, 0].Value, grid[1, 0].Value, grid[2, 0].Value });
            Assert.Equal(3, grid.RowsCount);
        }

        // --- checkbox columns: a click is copied to the other selected rows ---

        [Fact]
        public void CheckboxClickOnASelectedRowSetsTheSameColumnOfEverySelectedRow()
        {
            var types = new[] { ColumnType.String, ColumnType.CheckBox };
            // Grid rows are the header at row 0, then J0 to J3 at rows 1 to 4, and column 1 is the
            // checkbox column.
            var control = Control(Table(types, new[] { "编号", "选" }, new[] { "J0", "" }, new[] { "J1", "" }, new[] { "J2", "" }, new[] { "J3", "" }));
            control.ChangeColToCheckBox(2, false);
            var grid = control.Grid;
            var box = Assert.IsType<SourceGrid.Cells.CheckBox>(grid[2, 1]);
            // Rows 2 and 3 are selected, and row 4 is not.
            grid.Rows[2].Selected = true;
            grid.Rows[3].Selected = true;

            // The box is set before OnClick is fired directly on its only controller, which stands
            // in for a mouse click on the cell.
            box.Checked = true;
            box.Controllers.Single().OnClick(new CellContext(grid, new Position(2, 1)), EventArgs.Empty);
            Assert.True(((SourceGrid.Cells.CheckBox)grid[3, 1]).Checked);
            Assert.False(((SourceGrid.Cells.CheckBox)grid[4, 1]).Checked);

            // a click on a row outside the selection, or on the head rows, changes no other row
            var other = (SourceGrid.Cells.CheckBox)grid[4, 1];
            other.Checked = true;
            other.Controllers.Single().OnClick(new CellContext(grid, new Position(4, 1)), EventArgs.Empty);
            box.Checked = false;
            ((SourceGrid.Cells.CheckBox)grid[1, 1]).Controllers.Single().OnClick(new CellContext(grid, new Position(1, 1)), EventArgs.Empty);
            // Row 3 is still checked, so neither the click on unselected row 4 nor the click on
            // row 1 changed it.
            Assert.True(((SourceGrid.Cells.CheckBox)grid[3, 1]).Checked);
        }

        // --- styles and selection ---

        [Fact]
        public void StyledGridSelectsRowsAndGivesOddTextRowsTheTableStyle()
        {
            var control = Control(Table(TwoText, new[] { "编号", "尺寸" }, new[] { "J1", "1200" }, new[] { "J2", "1500" }));
            // With styles on, the grid selects whole rows, row 1 takes the table's CAD cell style,
            // row 2 does not, and row 2 is 50 high.
            control.SetGridStyles(true);
            var grid = control.Grid;
            Assert.Equal(System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect, grid.SelectionMode);
            Assert.Same(GridStyleModel.cadcellstyle.View, grid[1, 0].View);
            Assert.NotSame(GridStyleModel.cadcellstyle.View, grid[2, 0].View);
            Assert.Equal(50, grid.Rows[2].Height);

            // With styles off, selection goes back to single cells and text cells use the centred
            // style.
            control.SetGridStyles(false);
            Assert.Equal(System.Windows.Forms.DataGridViewSelectionMode.CellSelect, grid.SelectionMode);
            Assert.IsType<CenterStyleCell>(grid[2, 0].View);
        }

        [Fact]
        public void SelectGridRowSelectsOnlyThatRowAndIgnoresRowsOutOfRange()
        {
            var control = Control(Table(TwoText, new[] { "编号", "尺寸" }, new[] { "J1", "1200" }, new[] { "J2", "1500" }));
            control.SelectGridRow(1);
            control.SelectGridRow(2);
            // The grid has four rows (0 to 3), so row 7 is ignored and row 2 stays the only
            // selected row.
            control.SelectGridRow(7);
            Assert.Equal(new[] { 2 }, control.Grid.Selection.GetSelectionRegion().GetRowsIndex());
        }
    }
}
