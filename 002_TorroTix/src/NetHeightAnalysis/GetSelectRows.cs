using System.Collections.Generic;

namespace NetHeightAnalysis
{
    /// <summary>
    /// Appends one dictionary per selected row to the grid's SelectedRows, mapping column 3
    /// (element id) to column 2 (height text). A non-integer id cell throws.
    /// </summary>
    class GetSelectRows
    {
        SourceGrid.Grid grid;
        public GetSelectRows(SourceGrid.Grid GRID)
        {
            grid = GRID;
            List<Autodesk.Revit.DB.ElementId> returnids = new List<Autodesk.Revit.DB.ElementId>();
            SourceGrid.RangeRegion o = grid.Selection.GetSelectionRegion();
            int[] ints = o.GetRowsIndex();
            foreach (int r in ints)
            {
                Dictionary<Autodesk.Revit.DB.ElementId, string> dict = new Dictionary<Autodesk.Revit.DB.ElementId, string>();

                dict.Add(new Autodesk.Revit.DB.ElementId(int.Parse(grid[r, 3].Value.ToString())),
                    grid[r, 2].Value.ToString());
                GRID.SelectedRows.Add(dict);
            }
        }
    }
}
