// A stand-in for Revit's API, written for this project's callers: the owner view of any element, and text notes made from a type id.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>
        /// The view that owns a view-specific element. Classes that keep their own (TextNote, Dimension,
        /// DetailCurve) answer through it; an element read from the model file names it in the parameter "OwnerViewId".
        /// </summary>
        public ElementId OwnerViewId
        {
            get
            {
                var own = GetType().GetProperties().FirstOrDefault(p => p.Name == "OwnerViewId" && p.DeclaringType != typeof(Element));
                var id = (ElementId)own?.GetValue(this);
                if (id != null && id != ElementId.InvalidElementId) return id;
                return new ElementId(LookupParameter("OwnerViewId")?.AsInteger() ?? -1);
            }
        }
    }

    public partial class TextNote
    {
        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, ElementId typeId)
            => Create(document, viewId, position, text, new TextNoteOptions(typeId));
    }
}
