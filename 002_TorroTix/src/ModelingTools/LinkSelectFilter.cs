/*
 * Selection filter for picking link instances or family-based elements. A reference into a link is
 * judged by a caller-supplied predicate on the linked element, while references to host elements
 * always pass.
 */
using Autodesk.Revit.UI.Selection;
using System;
using Autodesk.Revit.DB;

namespace ModelingTools
{
    class LinkSelectFilter : ISelectionFilter
    {
        private Func<Element, bool> m_func;
        private Document m_doc;

        public LinkSelectFilter(Func<Element, bool> func, Document doc)
        {
            m_func = func;
            m_doc = doc;
        }

        public bool AllowElement(Element elem)
        {
            // An element whose type is not a FamilySymbol, such as one with a WallType, is
            // rejected unless it is a link instance.
            return elem is RevitLinkInstance || m_doc.GetElement(elem.GetTypeId()) is FamilySymbol;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            Element elem = m_doc.GetElement(reference.ElementId);
            if (elem is RevitLinkInstance)
            {
                RevitLinkInstance link = elem as RevitLinkInstance;
                Document linkDoc = link.GetLinkDocument();
                Element linkElem = linkDoc.GetElement(reference.LinkedElementId);
                return m_func(linkElem);
            }
            return true;
        }
    }
}
