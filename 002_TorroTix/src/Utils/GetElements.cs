/*
 * Collects every instance element of a given class from a document with one filtered collector
 * query.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Utils
{
    internal class GetElements
    {

        /// <summary>
        /// Return all elements of the given type in the
        /// given document.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IList<Element> ByType(
          Document doc,
          System.Type type)
        {
            // WhereElementIsNotElementType drops type elements such as wall or family types,
            // leaving only placed elements.
            FilteredElementCollector collector
              = new FilteredElementCollector(doc)
                .OfClass(type)
                .WhereElementIsNotElementType();

            // Returns an empty list when nothing matches.
            return collector.ToElements();
        }
    }
}
