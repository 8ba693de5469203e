using Autodesk.Revit.DB;
using NetHEightAnalysis2016;
using System.Collections.Generic;
using System.Linq;

namespace ClashDetection
{
    /// <summary>
    /// Reads the categories and family types of the model elements of a document, for the clash
    /// trees.
    /// </summary>
    class BLLGetElements
    {
        /// <summary>
        /// 类别名称与族类型名称
        /// </summary>
        public class CateTypeName
        {
            public string CategoryName { get; set; }
            public string TypeName { get; set; }
        }

        /// <summary>
        /// Model elements: not types or views, with a category and a box.
        /// </summary>
        private static IEnumerable<Element> ModelElements(Document doc)
        {
            return new FilteredElementCollector(doc).WhereElementIsNotElementType()
                .Where(e => !(e is View) && e.Category != null && e.get_BoundingBox(null) != null);
        }

        /// <summary>
        /// The type name of an element: its type's name, or its own name when it has no type.
        /// </summary>
        public static string TypeNameOf(Element e)
        {
            return e.Document.GetElement(e.GetTypeId())?.Name ?? e.Name;
        }

        /// <summary>
        /// 获取文档中所有模型图元的类别和类型名称(不重复)
        /// </summary>
        public IList<CateTypeName> GetFamilyTypeNames(Document doc)
        {
            List<CateTypeName> names = new List<CateTypeName>();
            foreach (Element e in ModelElements(doc))
            {
                string typeName = TypeNameOf(e);
                if (!names.Any(n => n.CategoryName == e.Category.Name && n.TypeName == typeName))
                    names.Add(new CateTypeName { CategoryName = e.Category.Name, TypeName = typeName });
            }
            return names;
        }

        /// <summary>
        /// 获取类别和类型名称在列表中的模型图元
        /// </summary>
        public IList<Element> GetElements(Document doc, IList<CateTypeName> cateTypeNames)
        {
            return ModelElements(doc).Where(e => cateTypeNames.Any(n => n.CategoryName == e.Category.Name && n.TypeName == TypeNameOf(e))).ToList();
        }

        /// <summary>
        /// Groups the type names by category, one CateType per category that has elements, with its
        /// first element as currentElem. A type is left out when "document:type:category" is in
        /// exceptions; the document name of a linked document carries "[链接]". Categories with no
        /// type left are dropped.
        /// </summary>
        public IList<CateType> GetCategory_FamilyTypeNames(Document hostDoc, Document selDoc, IList<Element> elements, IList<CateTypeName> cateTypeNames, List<string> exceptions)
        {
            string docName = selDoc.Title + (selDoc != hostDoc ? "[链接]" : "");
            List<CateType> cateTypes = new List<CateType>();
            foreach (var group in elements.GroupBy(e => e.Category.Name))
            {
                CateType cateType = new CateType();
                cateType.categoryName = group.Key;
                cateType.typeColletionNames = cateTypeNames
                    .Where(n => n.CategoryName == group.Key && !exceptions.Contains(docName + ":" + n.TypeName + ":" + n.CategoryName))
                    .Select(n => n.TypeName).Distinct().ToList();
                cateType.currentElem = group.First().Id;
                if (cateType.typeColletionNames.Count > 0)
                    cateTypes.Add(cateType);
            }
            return cateTypes;
        }
    }
}
