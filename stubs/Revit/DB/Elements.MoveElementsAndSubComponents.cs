// A stand-in for Revit's API, written for this project's callers: moving several elements, a family instance's nested instances.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static partial class ElementTransformUtils
    {
        public static void MoveElements(Document document, ICollection<ElementId> elementsToMove, XYZ translation)
        {
            foreach (var id in elementsToMove)
            {
                MoveElement(document, id, translation);
            }
        }
    }

    public partial class FamilyInstance
    {
        /// <summary>The family instances nested in this one: those whose "SuperComponent" parameter names it (by id).</summary>
        public ICollection<ElementId> GetSubComponentIds()
            => Document.AllElements.OfType<FamilyInstance>().Where(e => e.LookupParameter("SuperComponent")?.AsInteger() == Id.IntegerValue).Select(e => e.Id).ToList();
    }
}
