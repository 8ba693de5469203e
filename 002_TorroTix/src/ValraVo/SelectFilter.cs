/*
 * Limits PickObject to elements whose ids are in the supplied list; any reference on such an
 * element is accepted.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace ValraVo
{
    class SelectFilter : ISelectionFilter
    {
        private List<ElementId> elems;
        public SelectFilter(List<ElementId> elements)
        {
            this.elems = elements;
        }

       public bool AllowElement(Element elem)
        {            
            // An empty list rejects every element.
            return  elems.Contains(elem.Id);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
           return true;
        }
    }

}
