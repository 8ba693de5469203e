/*
 * Grid controller for the floor results: a click on a cell whose value is "全选" collects every
 * Floor in the document into Graphic.Graphic.elements and raises a marking event over
 * Graphic.Graphic.allfloorElementId with mode 2. Clicks on any other cell do nothing, because the
 * override does not call the base RowSelector click handling.
 */
using System;
using Autodesk.Revit.DB;
using SourceGrid;

namespace NetHeightAnalysis
{
    public class ClickRemind : SourceGrid.Cells.Controllers.RowSelector
    {
        private CalreRen.FormResultTip tip;
        private Autodesk.Revit.UI.UIDocument uidoc;
        /// <summary>
        /// Leaves uidoc null, so a click on the "全选" cell would throw; only the UIDocument
        /// constructor makes that click work.
        /// </summary>
        public ClickRemind()
        {
        }
        public ClickRemind(Autodesk.Revit.UI.UIDocument uidoc)
        {
            this.uidoc = uidoc;
        }
        public override void OnClick(SourceGrid.CellContext sender, EventArgs e)
        {
            if (sender.Value != null && sender.Value.ToString().Equals("全选"))
            {
                FilteredElementCollector elements = new FilteredElementCollector(uidoc.Document).OfClass(typeof(Floor));
                Graphic.Graphic.elements = elements;
                MarkTreeId markid = new MarkTreeId((SourceGrid.Grid)sender.Grid, Graphic.Graphic.allfloorElementId, 2);
                markid.GetExternalEvent().Raise();
            }
        }
    }
}
