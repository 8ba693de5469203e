/*
 * Selection filter for picking planar faces or instances. Elements pass only if they derive from
 * Instance. A reference passes if it lands on an Instance inside a linked model, or on a
 * PlanarFace of a host element.
 */
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;

namespace ModelingTools
{
    public class FaceFilter : ISelectionFilter
    {
        private Document m_doc;
        public FaceFilter(Document doc)
        {
            this.m_doc = doc;
        }
        public bool AllowElement(Element element)
        {
            return element is Instance;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            bool result = false;
            Element element = m_doc.GetElement(refer);
            if (element is RevitLinkInstance)
            {
                Document linkDoc = (element as RevitLinkInstance).GetLinkDocument();
                Element linkedElem = linkDoc.GetElement(refer.LinkedElementId);
                if (linkedElem is Instance)
                {
                    result = true;
                }
            }
            else if (element.GetGeometryObjectFromReference(refer) is Face)
            {
                Face face = element.GetGeometryObjectFromReference(refer) as Face;
                if (face is PlanarFace) result = true;
            }
            return result;
        }
    }
}
