using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace NetHeightAnalysis
{
    /// <summary>
    /// Marks the selected rows of a result grid: hands the grid to the marking event
    /// (MarkExternalEvent reads Graphic.Graphic.floorGrid) and gives the event to raise.
    /// </summary>
    public class MarkTreeId
    {
        private SourceGrid.Grid grid;
        private List<ElementId> floorIds;
        private int markMode;

        public MarkTreeId(SourceGrid.Grid grid, List<ElementId> floorIds, int markMode)
        {
            this.grid = grid;
            this.floorIds = floorIds;
            this.markMode = markMode;
        }

        public ExternalEvent GetExternalEvent()
        {
            Graphic.Graphic.floorGrid = grid;
            return ExternalEvent.Create(MarkExternalEvent.CreateNew());
        }
    }
}
