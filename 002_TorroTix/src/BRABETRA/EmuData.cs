/*
 * Carries an EventEmu, a SourceGrid grid, a FormDeleteList, a selected index, one element id and
 * two element id lists together, with no behaviour of its own.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace BRABETRA
{   public class FormData
    {
        public EventEmu emu;
        public int SelectIndex { get; set; }
        public FormDeleteList f { get; set; }
        public ElementId id { get; set; }
        internal SourceGrid.Grid grid;
        public List<ElementId> list { get; set; }
        public List<ElementId> Ids { get; set; }
    }
}
