/*
 * Stores the state shared by the parts of this partial class: category-type lists and Revit
 * element-id lists for a check side and a detect side, plus a form reference and a flag.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System.Collections.Generic;
using NetHEightAnalysis2016;
using Autodesk.Revit.UI;

namespace ClashDetection {
    partial class BLLHardClashDetection {
        public IList<CateType> catetypesCheck { get; set; }
        public IList<CateType> catetypesDetect { get; set; }
        public List<ElementId> checkIds { get; set; }
        public List<ElementId> detectIds { get; set; }
        public UIClashForm uiform { get; set; }
        public bool ifRef { get; set; }
    }
}
