/*
 * Selection filter that accepts any element and rejects only view sheets at reference level. For a
 * reference into a Revit link, it opens the linked document and tests the linked element instead
 * of the link instance.
 */
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;

namespace ModelingTools
{
    class ElementFilter : ISelectionFilter
    {
        private Document m_doc;
        public ElementFilter(Document doc)
        {
            this.m_doc = doc;
        }
        public bool AllowElement(Element elem)
        {
            return true;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            Element elem = m_doc.GetElement(reference.ElementId);
            if (elem is RevitLinkInstance)
            {
                var link = elem as RevitLinkInstance;
                var linkDoc = link.GetLinkDocument();
                var linkEle = linkDoc.GetElement(reference.LinkedElementId);
                return !(linkEle is ViewSheet);
            }
            return !(elem is ViewSheet);
        }
    }
}
