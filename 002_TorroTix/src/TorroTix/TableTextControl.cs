/*
 * Shows a CADTable in a SourceGrid grid inside a user control, with a right-click menu that copies
 * or deletes the selected rows. The Table setter must run first, because FillGrid, MergeGrid,
 * ChangeColToCheckBox and SetGridStyles all read m_Table without a null check. FillGrid sizes the
 * grid from the table head's used columns and the cells' row spans, then puts each CADCell's grid
 * cell at Row and Col - 1. MergeGrid then drops the columns and rows that are empty in their first
 * row or column, or that a spanning cell covers. ChangeColToCheckBox turns one column into
 * checkboxes whose clicks reach OnClick, and SetGridStyles assigns views by column type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SourceGrid;
using SourceGrid.Cells;
using System.Linq;
using CalreRenKM;

namespace TorroTix
{
    public class TableTextControl : UserControl
    {
        /// <summary>
        /// InitializeComponent creates this grid, docks it inside panel_SourceGrid and gives it
        /// contextMenuStrip_Right as its right-click menu.
        /// </summary>
        private SourceGrid.Grid m_grid;
        /// <summary>
        /// Null until the Table setter runs; MergeGrid and SetGridStyles index its TableHead items
        /// by grid column.
        /// </summary>
        private CADTable m_Table;
        /// <summary>
        /// Starts as a default ColumnHeader view, whose colors the constructor copies, and is
        /// replaced by the table's own head when Table is set; SetGridStyles uses its colors for
        /// the unstyled checkbox header.
        /// </summary>
        private SourceGrid.Cells.Views.ColumnHeader m_tableHead;
        /// <summary>
        /// Centered views that SetGridStyles uses instead of GridStyleModel's views when bUseStyle
        /// is false; m_tablestyle also supplies the checkbox body colors.
        /// </summary>
        private SourceGrid.Cells.Views.Cell m_tablestyle = null;
        private SourceGrid.Cells.Views.Cell m_Imagestyle = null;
        /// <summary>
        /// One header view object that row 0 of every checkbox column receives; SetGridStyles
        /// recolors this object itself, not a copy.
        /// </summary>
        private SourceGrid.Cells.Views.Cell m_viewCheckBoxhead = null;
        /// <summary>
        /// One view object that every checkbox cell below row 0 receives, so a color assigned to it
        /// shows in all of those cells at once.
        /// </summary>
        private SourceGrid.Cells.Views.Cell m_viewCheckBoxtable = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel_SourceGrid;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Right;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_CopyRow;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_DelRow;

        public TableTextControl()
        {
            this.m_tablestyle = new CenterStyleCell();
            this.m_Imagestyle = new CenterStyleCell();
            // Creates m_grid and the menu, so nothing above this call may touch the grid; the two
            // centered views built before it don't need it.
            InitializeComponent();
            this.m_tableHead = new SourceGrid.Cells.Views.ColumnHeader();

            // Checkbox header view: a column-header background in the default header's colors, a
            // top-to-bottom gradient, one-pixel ControlDark lines and a cleared sort element.
            this.m_viewCheckBoxhead = new SourceGrid.Cells.Views.ColumnHeader();
            this.m_viewCheckBoxhead.Background = new DevAge.Drawing.VisualElements.ColumnHeader();
            ((DevAge.Drawing.VisualElements.ColumnHeader)(this.m_viewCheckBoxhead.Background)).BackColor = this.m_tableHead.BackColor;
            ((DevAge.Drawing.VisualElements.ColumnHeader)(this.m_viewCheckBoxhead.Background)).ForeColor = this.m_tableHead.ForeColor;
            ((DevAge.Drawing.VisualElements.ColumnHeader)(this.m_viewCheckBoxhead.Background)).GradientStyle = DevAge.Drawing.GradientStyle.TopToBottom;
            ((DevAge.Drawing.VisualElements.ColumnHeader)(this.m_viewCheckBoxhead.Background)).Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1), new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1));
            ((SourceGrid.Cells.Views.ColumnHeader)this.m_viewCheckBoxhead).ElementSort = null;

            // Checkbox body view: m_tablestyle's colors, the same one-pixel ControlDark border and
            // centered content.
            this.m_viewCheckBoxtable = new SourceGrid.Cells.Views.Cell();
            this.m_viewCheckBoxtable.BackColor = this.m_tablestyle.BackColor;
            this.m_viewCheckBoxtable.ForeColor = this.m_tablestyle.ForeColor;
            this.m_viewCheckBoxtable.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1), new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1));
            this.m_viewCheckBoxtable.TextAlignment =
                DevAge.Drawing.ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Attached to Load in InitializeComponent; it does nothing.
        /// </summary>
        private void TableTextControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The value must be non-null, because the setter reads its TableHead straight away to
        /// replace m_tableHead.
        /// </summary>
        public CADTable Table
        {
            set
            {
                this.m_Table = value;
                this.m_tableHead = this.m_Table.TableHead;
            }
            get
            {
                return this.m_Table;
            }
        }
        public SourceGrid.Grid Grid
        {
            get
            {
                return this.m_grid;
            }
        }

        /// <summary>
        /// Matches on the item's Name, such as "ToolStripMenuItem_DelRow", and changes only the
        /// first match; an unknown name changes nothing. The foreach casts every menu item, so the
        /// menu may hold only ToolStripMenuItem entries.
        /// </summary>
        public void SetRightMenuItemVisible(string strName, bool bshow)
        {
            foreach (ToolStripMenuItem item in this.contextMenuStrip_Right.Items)
            {
                if (item.Name == strName)
                {
                    item.Available = bshow;
                    item.Visible = bshow;
                    return;
                }
            }
        }
        /// <summary>
        /// Runs the same handler as the menu click, on the current selection. The handlers ignore
        /// their sender and arguments, so null is passed for both; unknown names do nothing.
        /// </summary>
        public void ExecRightMenuItemCmd(string strName)
        {
            switch (strName)
            {
                case "ToolStripMenuItem_CopyRow":
                    this.ToolStripMenuItem_CopyRow_Click(null, null);
                    break;
                case "ToolStripMenuItem_DelRow":
                    this.ToolStripMenuItem_DelRow_Click(null, null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sizes the grid and places the grid cell of every CADCell in every sub-table. CADCell.Col
        /// is one-based here, and Row is used unchanged as the grid row.
        /// </summary>
        public void FillGrid()
        {
            int colcnt = 0, rowcnt = 0;
            // Only head items with UseColumn count toward the column total.
            for (int i = 0; i < this.m_Table.TableHead.Items.Count; i++)
            {
                if (!this.m_Table.TableHead.Items[i].UseColumn)
                {
                    continue;
                }
                colcnt++;
            }

            // The row total is the furthest row that any used-column cell reaches. Example: a cell
            // at Row 2 whose current row span is 3 reaches 5, so if that is the largest value,
            // rowcnt is 5.
            foreach(CADTable subTable in this.m_Table.Tables)
            {
                List<ColumnHeaderItem> columnHeaderItemArr = this.m_Table.TableHead.Items;
                int itemCnt = columnHeaderItemArr.Count;
                for (int j = 0; j < itemCnt; j++)
                {
                    if (columnHeaderItemArr[j].UseColumn == false)
                    {
                        continue;
                    }
                    // The sub-table's cell is looked up by the head item's position j; a null
                    // entry adds nothing.
                    CADCell cadcell = subTable[j];

                    if (cadcell != null)
                    {
                        rowcnt = Math.Max(rowcnt, cadcell.GetRowCountCur() + cadcell.Row);
                    }
                }
            }
            // One row is added beyond the furthest reach, so the example above gives Redim(6,
            // colcnt).
            this.m_grid.Redim(rowcnt+1, colcnt);

            foreach (CADTable subTable in this.m_Table.Tables)
            {
                for (int i = 0; i < subTable.Cells.Count; i++)
                {
                    CADCell item = subTable[i];
                    if (item == null)
                        continue;
                    // An image cell is placed only if every grid position in its span is still
                    // empty: rows Row to Row + span - 1 and grid columns Col - 1 to Col + span -
                    // 2. One occupied position, or a zero span, leaves it out. Any other cell is
                    // assigned without a check and replaces whatever an earlier cell put at that
                    // position.
                    if(item is CADImageCell)
                    {
                        bool bnew = false;
                        for(int x=item.Col;x< item.Col +  item.GetColCountCur(); x++)
                        {
                            for (int y = item.Row; y < item.Row + item.GetRowCountCur(); y++)
                            {
                                if(m_grid.GetCell(y, x-1) != null)
                                {
                                    bnew = false;
                                    break;
                                }
                                else
                                {
                                    bnew = true;
                                }
                            }
                            if(!bnew)
                            {
                                break;
                            }
                        }
                        if(bnew)
                            this.m_grid[item.Row, item.Col - 1] = item.Cell;
                    }
                    else
                    this.m_grid[item.Row, item.Col - 1] = item.Cell;
                }
            }
        }
        /// <summary>
        /// Collapses the grid using its first row and first column. Columns and rows whose first
        /// cell is empty are removed, and a cell that spans several columns or rows takes the place
        /// of the ones it covers. Both passes run from the end, so no removal shifts an index that
        /// is still to be visited.
        /// </summary>
        public void MergeGrid()
        {
            for (int i = this.m_grid.ColumnsCount - 1; i >= 0; i--)
            {
                ICell item = this.m_grid[0, i];
                if (item == null)
                {
                    this.m_grid.Columns.Remove(i);
                    continue;
                }
                // Only cells whose model includes a CADCell can span; all others are left as they
                // are.
                CADCell cadcell = item.Model.FindModel(typeof(CADCell)) as CADCell;
                if (cadcell == null)
                {
                    continue;
                }
                // Head item i is matched to grid column i, so the head needs at least as many
                // items as the grid has columns.
                bool empty = this.m_Table.TableHead.Items[i].ColumnType == ColumnType.Empty;
                // A cell at Col 0 and Row 0 in an Empty-type column keeps its neighbouring columns
                // even if it spans.
                if (empty && cadcell.Col == 0 && cadcell.Row == 0)
                {
                    continue;
                }
                if (cadcell.GetColCountCur() <= 1)
                {
                    continue;
                }
                // Removes span - 1 columns after column i; each removal brings the next one to
                // i + 1.
                for (int j = i; j < i + cadcell.GetColCountCur() - 1; j++)
                {
                    // Example: a cell in column 2 that spans 3 columns removes columns 3 and 4,
                    // both at index 3.
                    this.m_grid.Columns.Remove(i + 1);
                }
            }
            // The row pass reads the first column after the column pass has finished, so it sees
            // the collapsed columns. It skips cells at Col 0 and Row 0 whatever their column type.
            for (int i = this.m_grid.RowsCount - 1; i >= 0; i--)
            {
                ICell item = this.m_grid[i, 0];
                if (item == null)
                {
                    this.m_grid.Rows.Remove(i);
                    continue;
                }
                CADCell cadcell = item.Model.FindModel(typeof(CADCell)) as CADCell;
                if (cadcell == null)
                {
                    continue;
                }
                else if (cadcell.Col == 0 && cadcell.Row == 0)
                {
                    continue;
                }
                if (cadcell.GetRowCountCur() <= 1)
                {
                    continue;
                }
                // Same pattern as the columns: a cell in row 4 that spans 2 rows removes row 5.
                for (int j = i; j < i + cadcell.GetRowCountCur() - 1; j++)
                {
                    this.m_grid.Rows.Remove(i + 1);
                }
            }
        }

        /// <summary>
        /// Turns grid column colIndex - 1 into checkboxes for the rows that have a CADCell, with
        /// bChecked as the starting state. One shared GridCellController is attached, and its
        /// ClickEvent goes to OnClick. Image cells get a checkbox only when the grid is empty over
        /// their whole span, by the same test as in FillGrid.
        /// </summary>
        public void ChangeColToCheckBox(int colIndex, bool bChecked = true)
        {
            GridCellController m_GridCellController = new GridCellController();
            m_GridCellController.ClickEvent += OnClick;

            for (int j = 0; j < this.m_grid.RowsCount; j++)
            {
                // Rows without a CADCell get neither a checkbox nor the controller.
                CADCell item = this.m_Table.GetCADCell(j, colIndex - 1);
                if (item == null)
                    continue;
                if (item is CADImageCell)
                {
                    bool bnew = false;
                    for (int x = item.Col; x < item.Col + item.GetColCountCur(); x++)
                    {
                        for (int y = item.Row; y < item.Row + item.GetRowCountCur(); y++)
                        {
                            if (m_grid.GetCell(y, x - 1) != null)
                            {
                                bnew = false;
                                break;
                            }
                            else
                            {
                                bnew = true;
                            }
                        }
                        if (!bnew)
                        {
                            break;
                        }
                    }
                    if (bnew)
                        ((CADImageCell)item).CreateCheckbox(item.Col - 1, item.Row, bChecked);
                }
                else
                   item.CreateCheckbox(item.Col - 1,item.Row, bChecked);
                // The controller goes on whatever cell sits at this position after CreateCheckbox,
                // and only if there is one.
                if (this.m_grid[j, colIndex - 1] != null)
                    this.m_grid[j, colIndex - 1].AddController(m_GridCellController);
            }
        }
        /// <summary>
        /// Copies the clicked checkbox's state to the same column in every selected row, but only
        /// when the clicked row is part of the selection; a click outside the selection leaves the
        /// other rows alone.
        /// </summary>
        private void OnClick(SourceGrid.CellContext sender, System.EventArgs e)
        {
            // Rows 0 and 1 are passed over; SetGridStyles borders these two rows separately.
            if (sender.Position.Row >= 2)
            {
                SourceGrid.Grid grdSender = ((SourceGrid.Grid)(sender.Grid));
                Cell cellSender = ((Cell)(sender.Cell));
                bool isChecked = ((SourceGrid.Cells.CheckBox)cellSender).Checked == true;

                // Example: rows 3 to 5 are selected and the checkbox in row 4 reads checked, so
                // the cells in rows 3 and 5 are set to true. Cells already in that state are
                // neither changed nor redrawn.
                List<int> indexRowsAttach = grdSender.Selection.GetSelectionRegion().GetRowsIndex().ToList();
                if (isChecked)
                {
                    if (indexRowsAttach.Contains(sender.Position.Row))
                    {
                        int cnt = indexRowsAttach.Count;
                        for (int j = 0; j < cnt; j++)
                        {
                            // Every selected row must hold a CheckBox cell in this column, because
                            // the cell is cast and read without a check.
                            Cell cellAttach = (Cell)grdSender[indexRowsAttach[j], sender.Position.Column];
                            if (((SourceGrid.Cells.CheckBox)cellAttach).Checked != true)
                            {
                                cellAttach.Value = true;
                                grdSender.Invalidate();
                            }
                        }

                    }
                }
                else
                {
                    if (indexRowsAttach.Contains(sender.Position.Row))
                    {
                        int cnt = indexRowsAttach.Count;
                        for (int j = 0; j < cnt; j++)
                        {
                            Cell cellAttach = (Cell)grdSender[indexRowsAttach[j], sender.Position.Column];

                            if (((SourceGrid.Cells.CheckBox)cellAttach).Checked == true)
                            {
                                cellAttach.Value = false;
                                grdSender.Invalidate();
                            }
                        }

                    }
                }
            }

            return;
        }
        /// <summary>
        /// Sets the selection mode (whole rows with bUseStyle, single cells without) and borders
        /// rows 0 and 1 of each used column. It then picks views by column type; columns of any
        /// type other than String, ImageString or CheckBox keep only the borders. It must run after
        /// FillGrid, because it casts the views of rows 0 and 1 in every used column.
        /// </summary>
        public void SetGridStyles(bool bUseStyle = true, bool bFocusFirstRow = false)
        {
            this.m_grid.SelectionMode = (bUseStyle ? SourceGrid.GridSelectionMode.Row : SourceGrid.GridSelectionMode.Cell);
            if (bFocusFirstRow)
            {
                this.m_grid.Selection.SelectRow(0, true);
            }
            // Head item i is used for grid column i, as in MergeGrid.
            for (int i = 0; i < this.m_Table.TableHead.Items.Count; i++)
            {
                if (!this.m_Table.TableHead.Items[i].UseColumn)
                    continue;
                ((SourceGrid.Cells.Views.Cell)this.m_grid[0, i].View).Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1), new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1));
                ((SourceGrid.Cells.Views.Cell)this.m_grid[1, i].View).Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1), new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1));
                ColumnType columnType = this.m_Table.TableHead.Items[i].ColumnType;
                if (columnType != ColumnType.CheckBox)
                {
                    if (columnType != ColumnType.String)
                    {
                        if (columnType == ColumnType.ImageString)
                        {
                            SourceGrid.Cells.ICell cell = this.m_grid[this.m_grid.ColumnsCount - 1, i];
                            if (cell != null)
                            {
                                SourceGrid.Cells.Views.IView obstaclestyle = ((bUseStyle) ? GridStyleModel.obstaclestyle.View : this.m_Imagestyle);
                                cell.View = obstaclestyle;
                            }
                        }
                    }
                    else
                    {
                        // String columns: with bUseStyle, odd rows get GridStyleModel's
                        // cadcellstyle view, even rows keep theirs, and every row is made 50 high;
                        // without it, every row gets m_tablestyle. Example: rows 1, 3 and 5 are
                        // restyled, and rows 0, 2 and 4 are not.
                        for (int j = 0; j < this.m_grid.RowsCount; j++)
                        {
                            SourceGrid.Cells.ICell cell = this.m_grid[j, i];
                            if (cell == null)
                            {
                                continue;
                            }
                            SourceGrid.Cells.Views.IView cadcellstyle = ((bUseStyle) ? GridStyleModel.cadcellstyle.View : this.m_tablestyle);
                            if (!bUseStyle || j % 2 != 0)
                            {
                                cell.View = cadcellstyle;
                            }
                            if (bUseStyle)
                            {
                                this.m_grid.Rows[j].Height = 50;
                            }
                        }
                    }
                }
                else
                {
                    // CheckBox columns: row 0 gets the shared header view and every other row the
                    // shared body view, and both are recolored on each pass.
                    for (int j = 0; j < this.m_grid.RowsCount; j++)
                    {
                        SourceGrid.Cells.ICell cell = this.m_grid[j, i];
                        if (cell == null)
                        {
                            continue;
                        }
                        SourceGrid.Cells.Views.Cell viewCheckBox;
                        if (j == 0)
                        {
                            viewCheckBox = this.m_viewCheckBoxhead;
                            // With bUseStyle the header gets a fixed color with white text and a
                            // border of the same fixed color; without it, the header goes back to
                            // the head's colors and a ControlDark border.
                            if (bUseStyle)
                            {
                                viewCheckBox.BackColor = System.Drawing.Color.FromArgb(120, 114, 214);
                                viewCheckBox.ForeColor = System.Drawing.Color.White;
                                viewCheckBox.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(System.Drawing.Color.FromArgb(120, 114, 214), 1), new DevAge.Drawing.BorderLine(System.Drawing.Color.FromArgb(120, 114, 214), 1));
                            }
                            else
                            {
                                viewCheckBox.BackColor = this.m_tableHead.BackColor;
                                viewCheckBox.ForeColor = this.m_tableHead.ForeColor;
                                viewCheckBox.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1), new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1));
                            }
                        }
                        else
                        {
                            // The body view is one object, so the BackColor chosen here for each
                            // row, which alternates between odd and even rows, recolors every body
                            // checkbox cell that shares the view. With bUseStyle, its ForeColor
                            // and border keep their last values.
                            viewCheckBox = this.m_viewCheckBoxtable;
                            if (bUseStyle)
                            {

                                if (j % 2 != 0)
                                {
                                    viewCheckBox.BackColor = System.Drawing.Color.FromArgb(212, 206, 255);
                                }
                                else
                                {
                                    viewCheckBox.BackColor = System.Drawing.Color.FromArgb(242, 255, 204);
                                }
                            }
                            else
                            {
                                viewCheckBox.BackColor = this.m_tablestyle.BackColor;
                                viewCheckBox.ForeColor = this.m_tablestyle.ForeColor;
                                viewCheckBox.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1), new DevAge.Drawing.BorderLine(SystemColors.ControlDark, 1));
                            }
                        }

                        cell.View = viewCheckBox;
                    }
                }
            }
        }
        /// <summary>
        /// Indexes outside 0 to RowsCount - 1 are ignored; otherwise the selection is cleared, the
        /// row is selected and focus goes to its first column.
        /// </summary>
        public void SelectGridRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= this.m_grid.RowsCount)
            {
                return;
            }
            this.m_grid.Selection.ResetSelection(false);
            this.m_grid.Selection.SelectRow(rowIndex, true);
            SourceGrid.Position position = new SourceGrid.Position(rowIndex, 0);
            this.m_grid.Selection.Focus(position, true);
        }

        /// <summary>
        /// Puts the non-null cells of the selected rows on the clipboard as one List&lt;ICell&gt;:
        /// row by row in selection order, and left to right within each row. Nothing is put there
        /// when no row is selected or every cell is null. Passing false means the data does not
        /// stay on the clipboard after the application exits.
        /// </summary>
        private void ToolStripMenuItem_CopyRow_Click(object sender, EventArgs e)
        {
            RangeRegion rangeRegion = this.m_grid.Selection.GetSelectionRegion();
            int[] rowsIndex = rangeRegion.GetRowsIndex();
            if (rowsIndex.Length == 0)
            {
                return;
            }
            List<ICell> list = new List<ICell>();
            for (int i = 0; i < rowsIndex.Length; i++)
            {
                GridRow row = this.m_grid.Rows[rowsIndex[i]];
                for (int j = 0; j < this.m_grid.ColumnsCount; j++)
                {
                    ICell cell = this.m_grid[row.Index, j];
                    if (cell != null)
                    {
                        list.Add(cell);
                    }
                }
            }
            if (list.Count == 0)
            {
                return;
            }
            Clipboard.SetDataObject(list, false);
        }

        private void ToolStripMenuItem_DelRow_Click(object sender, EventArgs e)
        {
            RangeRegion rangeRegion = this.m_grid.Selection.GetSelectionRegion();
            int[] rowsIndex = rangeRegion.GetRowsIndex();
            if (rowsIndex.Length == 0)
            {
                return;
            }
            // All row objects are collected before anything is removed. Each is then removed by
            // its Index as read at that moment, not by the selection's numbers, which earlier
            // removals would shift.
            RowInfo[] list = new RowInfo[rowsIndex.Length];
            for (int i = 0; i < rowsIndex.Length; i++)
            {
                RowInfo row = this.m_grid.Rows[rowsIndex[i]];
                list[i] = row;
            }
            foreach (RowInfo row in list)
            {
                this.m_grid.Rows.Remove(row.Index);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel that fills the control, the grid that fills the panel, and the
        /// right-click menu with its two items. SetRightMenuItemVisible and ExecRightMenuItemCmd
        /// compare against the item names set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_SourceGrid = new System.Windows.Forms.Panel();
            this.m_grid = new SourceGrid.Grid();
            this.contextMenuStrip_Right = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_CopyRow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_DelRow = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_SourceGrid.SuspendLayout();
            this.contextMenuStrip_Right.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_SourceGrid
            // 
            this.panel_SourceGrid.Controls.Add(this.m_grid);
            this.panel_SourceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_SourceGrid.Location = new System.Drawing.Point(0, 0);
            this.panel_SourceGrid.Name = "panel_SourceGrid";
            this.panel_SourceGrid.Size = new System.Drawing.Size(400, 300);
            this.panel_SourceGrid.TabIndex = 0;
            // 
            // m_grid
            // 
            this.m_grid.ContextMenuStrip = this.contextMenuStrip_Right;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grid.Location = new System.Drawing.Point(0, 0);
            this.m_grid.Name = "m_grid";
            this.m_grid.TabIndex = 0;
            // 
            // contextMenuStrip_Right
            // 
            this.contextMenuStrip_Right.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_CopyRow,
            this.ToolStripMenuItem_DelRow});
            this.contextMenuStrip_Right.Name = "contextMenuStrip_Right";
            // 
            // ToolStripMenuItem_CopyRow
            // 
            this.ToolStripMenuItem_CopyRow.Name = "ToolStripMenuItem_CopyRow";
            this.ToolStripMenuItem_CopyRow.Text = "复制行";
            this.ToolStripMenuItem_CopyRow.Click += new System.EventHandler(this.ToolStripMenuItem_CopyRow_Click);
            // 
            // ToolStripMenuItem_DelRow
            // 
            this.ToolStripMenuItem_DelRow.Name = "ToolStripMenuItem_DelRow";
            this.ToolStripMenuItem_DelRow.Text = "删除行";
            this.ToolStripMenuItem_DelRow.Click += new System.EventHandler(this.ToolStripMenuItem_DelRow_Click);
            // 
            // TableTextControl
            // 
            this.Controls.Add(this.panel_SourceGrid);
            this.Name = "TableTextControl";
            this.Size = new System.Drawing.Size(400, 300);
            this.Load += new System.EventHandler(this.TableTextControl_Load);
            this.panel_SourceGrid.ResumeLayout(false);
            this.contextMenuStrip_Right.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
