/*
 * Groups a category name, a list of type names and a Revit ElementId; the list starts null.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace NetHEightAnalysis2016
{
    public class CateType
    {
        public string categoryName;
        public IList<string> typeColletionNames;
        public ElementId currentElem;

    }
}
