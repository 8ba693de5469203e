using System.Linq;
using Autodesk.Revit.DB;

namespace DocGarvotia
{
    /// <summary>
    /// Document queries of the dimension helpers.
    /// </summary>
    public static class DocumentExtension
    {
        /// <summary>
        /// True when the document holds a type with this name in the family of this name.
        /// </summary>
        public static bool IsTypeExist(this Document doc, string name, string familyName)
        {
            return new FilteredElementCollector(doc).WhereElementIsElementType().Cast<ElementType>()
                .Any(t => t.Name == name && t.FamilyName == familyName);
        }
    }
}
