/*
 * Selection filter that accepts concrete family instances unless their type's
 * ALL_MODEL_OBSOLETE_COMMENTS parameter carries one of two marker strings.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace KMAPPMaster
{
    public class linkcolumnFilter : ISelectionFilter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowElement(Element elem)
        {
            // Uses the element's own document, so the type is looked up where the element lives
            // rather than in a document held by the filter.
            Document document = elem.Document;
            if (elem is FamilyInstance && (elem as FamilyInstance).StructuralMaterialType == StructuralMaterialType.Concrete )
            {
                Element element = document.GetElement(elem.GetTypeId());
                Parameter parameter2 = element.get_Parameter(BuiltInParameter.ALL_MODEL_OBSOLETE_COMMENTS);
                // A type without this parameter is accepted.
                if (parameter2 != null)
                {
                    // The first marker must match the whole value. The second causes rejection if
                    // it appears anywhere within the value.
                    if (parameter2.AsValueString() == "kmcat_8cn_yjz")
                        return false;
                    if (parameter2.AsValueString().Contains("jzqbox"))
                        return false;
                    else return true;
                }
                else return true;
            }
            // Anything that is not a concrete family instance is refused.
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowReference(Reference reference, XYZ position)
        {
            // no filter for reference
            return true;
        }
    }
}
