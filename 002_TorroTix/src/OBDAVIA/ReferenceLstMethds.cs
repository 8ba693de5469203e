/*
 * Copies a List<Reference> into a new ReferenceArray, appending each reference in list order; an
 * empty list gives an empty array.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace OBDAVIA
{
    static class ReferenceLstMethds
    {
        public static ReferenceArray ToArray(this List<Reference> refes)
        {
            var array = new ReferenceArray();
            refes.ForEach(r => array.Append(r));
            return array;
        }

    }
}
