/*
 * A SourceGrid cell whose own view paints its background pale yellow (RGB 255, 255, 200).
 */
using SourceGrid;

namespace NetHeightAnalysis
{
    public class CellHasBackColor:SourceGrid.Cells.Cell
    {
        public CellHasBackColor(object value)
            : base(value)
        {
            SourceGrid.Cells.Views.Cell cancelView = new SourceGrid.Cells.Views.Cell();
            cancelView.BackColor = System.Drawing.Color.FromArgb(255, 255, 200);
            View = cancelView;
        }
    }
}
