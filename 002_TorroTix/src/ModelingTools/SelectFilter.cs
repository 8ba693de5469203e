/*
 * Selection filter that hands element acceptance to a caller-supplied predicate and accepts every
 * reference, so only whole-element checks limit a pick.
 */
using Autodesk.Revit.UI.Selection;
using System;
using Autodesk.Revit.DB;

namespace ModelingTools
{
    class SelectFilter : ISelectionFilter
    {
        private Func<Element, bool> m_func;

        public SelectFilter(Func<Element, bool> func)
        {
            m_func = func;
        }

        public bool AllowElement(Element elem)
        {
            return m_func(elem);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
