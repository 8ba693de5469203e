/*
 * Extension that copies a List<Reference> into a Revit ReferenceArray in list order, for APIs that
 * take a ReferenceArray.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ModelingTools
{
    static class ReferenceLstMethds
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ReferenceArray ToArray(this List<Reference> refes)
        {
            ReferenceArray array = new ReferenceArray();
            refes.ForEach(r => array.Append(r));
            return array;
        }
    }
}
