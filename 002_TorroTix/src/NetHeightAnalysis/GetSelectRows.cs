/*
 * Two constructors with nothing to call afterwards. The form constructor finds the form's
 * "grid_ele" grid, stores it as Graphic.Graphic.floorGrid for FineElement.mark and raises the
 * marking event. The grid constructor turns each selected row into a one-entry dictionary from the
 * element id in column 3 to the height text in column 2 and appends it to the grid's SelectedRows.
 */
using System.Collections.Generic;
using System.Linq;

namespace NetHeightAnalysis
{
    class GetSelectRows
    {
        SourceGrid.Grid grid;

        /// <summary>
        /// The form's result rows are marked: its element grid goes to the marking event, which
        /// is raised.
        /// </summary>
        public GetSelectRows(System.Windows.Forms.Form form, bool isRoom, bool isLinked, Autodesk.Revit.UI.ExternalEvent exEvent, Autodesk.Revit.DB.Document doc, List<Autodesk.Revit.DB.RevitLinkInstance> rvtInsList)
        {
            // Searches nested controls too; when no such grid exists, null is stored.
            grid = form.Controls.Find("grid_ele", true).OfType<SourceGrid.Grid>().FirstOrDefault();
            Graphic.Graphic.floorGrid = grid;
            // Raise only queues the event; the handler runs later, when Revit is ready to call it.
            exEvent.Raise();
        }
        public GetSelectRows(SourceGrid.Grid GRID)
        {
            grid = GRID;
            List<Autodesk.Revit.DB.ElementId> returnids = new List<Autodesk.Revit.DB.ElementId>();
            SourceGrid.RangeRegion o = grid.Selection.GetSelectionRegion();
            int[] ints = o.GetRowsIndex();
            foreach (int r in ints)
            {
                Dictionary<Autodesk.Revit.DB.ElementId, string> dict = new Dictionary<Autodesk.Revit.DB.ElementId, string>();

                // int.Parse throws a FormatException when column 3 of a selected row does not hold
                // a number.
                dict.Add(new Autodesk.Revit.DB.ElementId(int.Parse(grid[r, 3].Value.ToString())),
                    grid[r, 2].Value.ToString());
                // Entries are appended without clearing, so calling this again for the same grid
                // adds the selection again.
                GRID.SelectedRows.Add(dict);
            }
        }
    }
}
