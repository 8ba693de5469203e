/*
 * Selection filter for Revit picking. It accepts an element when no predicate was given or when
 * the predicate returns true, and it accepts every reference.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System;

namespace MepProjects
{
    internal class SelectFilter : ISelectionFilter
    {
        private Func<Element, bool> m_func;
        public SelectFilter(Func<Element, bool> func)
        {
            m_func = func;
        }
        public bool AllowElement(Element elem)
        {
            return m_func == null || m_func(elem);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
