/*
 * Finds family types for placement code by scanning all FamilySymbol elements in the document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TorroTix
{
    public static class GeneralClass
    {
        /// <summary>
        /// 文档中类别名或族名为 categoryName 的族类型。
        /// </summary>
        public static IList<Element> GetFamilySymbolsByCategory(Document doc, string categoryName)
        {
            // A match on either category name or family name is enough; Category is null-checked
            // before Name is read.
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(s => (s.Category != null && s.Category.Name == categoryName) || s.FamilyName == categoryName)
                .Cast<Element>().ToList();
        }
    }
}
