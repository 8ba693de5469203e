using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace ClashDetection
{
    /// <summary>
    /// State of the two-item comparison that CancelDocumentChanged.DocmentChanged fills: the imported
    /// 2D items, the collected import instances, direct shapes and revision clouds, and its flags.
    /// </summary>
    public class formCompare
    {
        public static List<Element> list_2DImport = new List<Element>();
        public static List<Element> list_ImportShape2D = new List<Element>();
        /// <summary>
        /// Set when two elements have been collected for the comparison.
        /// </summary>
        public static bool is_ElementAdded = false;
        /// <summary>
        /// Set when the comparison should run.
        /// </summary>
        public static bool doCompare = false;
    }
}
