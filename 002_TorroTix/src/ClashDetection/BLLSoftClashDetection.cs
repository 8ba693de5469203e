/*
 * Holds the state this partial class shares for a clash run: category and element-id lists for
 * each side, elbow name strings and the form.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using NetHEightAnalysis2016;

namespace ClashDetection
{
    partial class BLLSoftClashDetection
    {
        public IList<CateType> catetypesCheck { get; set; }
        public IList<CateType> catetypesDetect { get; set; }
        public UIClashForm uiform { get; set; }
        public string pipeElbow { get; set; }
        public string ducElbow { get; set; }
        public string cabElbow { get; set; }
        /// <summary>
        /// Like every property here, both id lists stay null until a caller assigns them.
        /// </summary>
        public List<ElementId> checkIds { get; set; }
        public List<ElementId> detectIds { get; set; }
        public double d { get; set; }
    }
}
