/*
 * Revit selection filter that limits picking to one wall and, within it, to straight edges
 * parallel to that wall's location line.
 */
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using PvLogiciels.dotNetProtector.Runtime;

namespace LorroFen.ClipWall.SelectionFilter
{
    [Obfuscation(Feature = "{ 29BEA485-550F-430E-AEC6-9347C5DB5B59 }")]
    public class VertEdgeInWallSelectionFilter : ISelectionFilter
    {
        private Document myDoc;
        private Wall myWall;
        public VertEdgeInWallSelectionFilter(Document doc, Wall wall)
        {
            myDoc = doc;
            myWall = wall;
        }
        /// <summary>
        /// Elements other than myWall, compared by Id, are rejected.
        /// </summary>
        public bool AllowElement(Element elem)
        {
            bool rsl = false;
            if (elem is Wall)
            {
                if (elem.Id == myWall.Id) rsl = true;
            }
            return rsl;
        }
        /// <summary>
        /// A reference passes only when it lies on myWall, resolves to an Edge whose curve is a
        /// Line, and that line is parallel or antiparallel to the wall's location line. Every other
        /// case returns false.
        /// </summary>
        public bool AllowReference(Reference reference, XYZ position)
        {
            bool rsl = true;
            Element elem = myDoc.GetElement(reference);
            if (elem is Wall)
            {
                if (elem.Id == myWall.Id)
                {
                    Line line = null;
                    Edge edge = (myDoc.GetElement(reference.ElementId) as Wall).GetGeometryObjectFromReference(reference) as Edge;
                    if (edge != null)
                    {
                        if (edge.AsCurve() is Line)
                        {
                            line = edge.AsCurve() as Line; ;
                        }
                    }
                    if (line != null)
                    {
                        // myWall's location must be a straight line here. The cross product has
                        // zero length only for parallel directions: edge (-1,0,0) on wall (1,0,0)
                        // passes, while a vertical edge (0,0,1) gives (0,1,0) and fails.
                        Line wallLine = (myWall.Location as LocationCurve).Curve as Line;
                        if (line.Direction.CrossProduct(wallLine.Direction).IsZeroLength()) rsl = true;
                        else rsl = false;
                    }
                    else rsl = false;
                }
                else
                    rsl = false;
            }
            else
                rsl = false;
            return rsl;
        }
    }
}
