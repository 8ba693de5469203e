using Autodesk.Revit.DB;
using System.Linq;

namespace ClashDetection
{
    /// <summary>
    /// Finds an element of the document by its name and category name.
    /// </summary>
    class BllOpenFamilyinradbyFamilyname
    {
        /// <summary>
        /// Returns the id of the first element named name whose category is named category; view
        /// templates have no category in Revit and are matched by name alone (the UI files them under
        /// "视图样板"). Returns null when none is found.
        /// </summary>
        public static ElementId GetElement2(Document doc, string name, string category)
        {
            Element element = new FilteredElementCollector(doc)
                .FirstOrDefault(e => e.Name == name && ((e.Category != null && e.Category.Name == category) || (e is View v && v.IsTemplate)));
            return element?.Id;
        }
    }
}
