/*
 * Selection filter that accepts every element and every reference.
 */
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;

namespace KMAPPMaster
{
    public class WallSideFilter : ISelectionFilter
    {
        /// <summary>
        /// Must be set before a pick, because AllowReference looks the reference up in this
        /// document and a null doc would throw.
        /// </summary>
        public Document doc;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowElement(Element elem)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowReference(Reference reference, XYZ position)
        {
            FamilyInstance fami = doc.GetElement(reference) as FamilyInstance;
            return true;
        }
    }
}
