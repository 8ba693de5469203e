using System.Collections.Generic;
using Autodesk.Revit.DB;
using NetHeightAnalysis;

namespace Graphic
{
    /// <summary>
    /// State shared by the floor and room forms, their grid controllers and the marking event:
    /// the analysis result, the rows painted into the grid and the grid itself.
    /// </summary>
    public static class Graphic
    {
        /// <summary>
        /// Floor or room id to the elements found above it.
        /// </summary>
        public static Dictionary<ElementId, List<EleInfo>> dickeleid = new Dictionary<ElementId, List<EleInfo>>();
        /// <summary>
        /// The painted rows as text: name, category, height, id, grid.
        /// </summary>
        public static List<List<string>> collection = new List<List<string>>();
        public static FilteredElementCollector elements;
        public static List<ElementId> allfloorElementId = new List<ElementId>();
        /// <summary>
        /// The floor grid whose selected rows the marking event tags.
        /// </summary>
        public static SourceGrid.Grid floorGrid;
        /// <summary>
        /// Ids the user double-clicked in the element grid.
        /// </summary>
        public static List<ElementId> culuseleids = new List<ElementId>();
    }
}
