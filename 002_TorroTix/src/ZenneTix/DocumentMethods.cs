/*
 * Extension methods on a Revit Document that collect placed elements, not element types, either by
 * category or by class, or fetch one element by integer id. GetLinkElements reuses the category
 * query on each loaded link's document and concatenates the results.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ZenneTix
{
    internal static class DocumentMethods
    {
        public static List<T> GetElements<T>(this Document doc, BuiltInCategory category) where T : Element
        {
            // Cast<T> throws if any element in the category is not a T, unlike the overload below,
            // where OfType<T> skips such elements.
            return new FilteredElementCollector(doc)
                .OfCategory(category)
                .WhereElementIsNotElementType()
                .Cast<T>().ToList();
        }

        public static List<T> GetElements<T>(this Document doc) where T : Element
        {
            return new FilteredElementCollector(doc)
                .WhereElementIsNotElementType()
                .OfType<T>().ToList();
        }

        public static T GetElement<T>(this Document doc, int id) where T : Element
        {
            return doc.GetElement(new ElementId(id)).CastTo<T>();
        }


        public static List<T> GetLinkElements<T>(this Document doc, BuiltInCategory category) where T : Element
        {
            var elements = new List<T>();

            // Only link instances placed in this document are visited.
            var links = GetElements<RevitLinkInstance>(doc);
            foreach (var link in links)
            {
                // An unloaded link has no document, so it is skipped before the category query
                // runs.
                if (link.GetLinkDocument() == null)
                    continue;

                elements.AddRange(link.GetLinkDocument().GetElements<T>(category));
            }

            return elements;
        }
    }
}
