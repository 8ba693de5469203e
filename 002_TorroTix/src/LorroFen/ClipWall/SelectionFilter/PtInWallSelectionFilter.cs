/*
 * Revit selection filter that rejects every element in AllowElement and accepts every reference in
 * AllowReference, whatever the element or position.
 */
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using PvLogiciels.dotNetProtector.Runtime;

namespace LorroFen.ClipWall.SelectionFilter
{
    [Obfuscation(Feature = "{ FF505093-36FA-44C2-8E6B-E1156A9FCB2F }")]
    public class PtInWallSelectionFilter : ISelectionFilter
    {
        private Document myDoc;
        public PtInWallSelectionFilter(Document doc)
        {
            myDoc = doc;
        }
        public bool AllowElement(Element elem)
        {
            bool rsl = false;
            return rsl;
        }
        /// <summary>
        /// Returns true for every reference and position, so only reference picks pass this filter.
        /// </summary>
        public bool AllowReference(Reference reference, XYZ position)
        {
            bool rsl = true; 
            return rsl;
        }
    }
}
