/*
 * Declares the settable state of a Revit external event handler: a SourceGrid grid, the owning
 * form, two category-type lists, two element-id lists, three elbow strings and a double, all as
 * public auto-properties.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using NetHEightAnalysis2016;

namespace ClashDetection
{
    ///<summary>
    ///碰撞检测 总控制器
    ///</summary>
    public partial class SoftCrashEvent : IExternalEventHandler
    {
        public SourceGrid.Grid grid { get; set; }
        public IList<CateType> catetypesCheck { get; set; }
        public IList<CateType> catetypesDetect { get; set; }
        public UIClashForm uiform { get; set; }
        public string pipeElbow { get; set; }
        public string ducElbow { get; set; }
        public string cabElbow { get; set; }

        /// <summary>
        /// Both id lists have no initializer, so they stay null until a caller assigns them.
        /// </summary>
        public List<ElementId> checkIds { get; set; }
        public List<ElementId> detectIds { get; set; }

        public double d { get; set; }
    }
}
