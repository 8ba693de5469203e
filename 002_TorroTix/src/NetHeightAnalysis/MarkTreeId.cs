using System.Collections.Generic;
using System.Linq;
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
        protected Dictionary<ElementId, List<EleInfo>> map;
        protected Level level;
        protected double height;
        protected UIDocument uidoc;

        public MarkTreeId(SourceGrid.Grid grid, List<ElementId> floorIds, int markMode)
        {
            this.grid = grid;
            this.floorIds = floorIds;
            this.markMode = markMode;
        }

        /// <summary>
        /// The row controllers' form: the form's result map, the ids to mark, its level, required
        /// height and document.
        /// </summary>
        public MarkTreeId(SourceGrid.Grid grid, Dictionary<ElementId, List<EleInfo>> map, ICollection<ElementId> ids, Level level, double height, UIDocument uidoc)
            : this(grid, ids == null ? new List<ElementId>() : ids.ToList(), 1)
        {
            this.map = map;
            this.level = level;
            this.height = height;
            this.uidoc = uidoc;
        }

        public ExternalEvent GetExternalEvent()
        {
            Graphic.Graphic.floorGrid = grid;
            return ExternalEvent.Create(MarkExternalEvent.CreateNew());
        }

        /// <summary>
        /// Jumps to an element of the document: selects it and shows it in the active view.
        /// </summary>
        public void jumpViews(ElementId id, int mode)
        {
            uidoc.Selection.SetElementIds(new List<ElementId>() { id });
            uidoc.ShowElements(id);
        }
    }

    /// <summary>
    /// MarkTreeId for the floor form, whose rows may be elements of linked models: a jump to an id
    /// the host does not hold zooms to that element in the first link that has it.
    /// </summary>
    public class MarkTreeIdLinked : MarkTreeId
    {
        public MarkTreeIdLinked(SourceGrid.Grid grid, Dictionary<ElementId, List<EleInfo>> map, List<ElementId> ids, Level level, double height, UIDocument uidoc)
            : base(grid, map, ids, level, height, uidoc)
        {
        }

        public void jumpViews(ElementId id)
        {
            if (uidoc.Document.GetElement(id) != null)
            {
                jumpViews(id, 0);
                return;
            }
            foreach (RevitLinkInstance ins in new FilteredElementCollector(uidoc.Document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>())
            {
                Element ele = ins.GetLinkDocument() == null ? null : ins.GetLinkDocument().GetElement(id);
                BoundingBoxXYZ box = ele == null ? null : ele.get_BoundingBox(null);
                if (box == null)
                    continue;
                Transform transform = ins.GetTotalTransform();
                UIView uiView = uidoc.GetOpenUIViews().FirstOrDefault(v => v.ViewId.IntegerValue.Equals(uidoc.ActiveGraphicalView.Id.IntegerValue));
                if (uiView != null)
                    uiView.ZoomAndCenterRectangle(transform.OfPoint(box.Min), transform.OfPoint(box.Max));
                return;
            }
        }
    }
}
