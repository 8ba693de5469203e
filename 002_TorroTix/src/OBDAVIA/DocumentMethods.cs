using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace OBDAVIA
{
    internal static class DocumentMethods
    {
        /// <summary>
        /// 通过文档获取指定类别的元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="doc"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        internal static List<T> GetElements<T>(this Document doc, BuiltInCategory category) where T : Element
        {
            // Type elements are excluded; Cast throws if any instance of the category is not a T.
            return new FilteredElementCollector(doc).OfCategory(category).WhereElementIsNotElementType().Cast<T>().ToList();
        }

        /// <summary>
        /// 通过文档获取指定类型的模型元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="doc"></param>
        /// <returns></returns>
        internal static List<T> GetElements<T>(this Document doc) where T : Element
        {
            // OfClass filters by the element's class, and only instances are kept.
            return new FilteredElementCollector(doc).WhereElementIsNotElementType().OfClass(typeof(T)).Cast<T>().ToList();
        }

        /// <summary>
        /// 返回指定类型的元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="doc"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static T GetElement<T>(this Document doc, int id) where T : Element
        {
            // Returns null when the id has no element or the element is not a T.
            return doc.GetElement(new ElementId(id)) as T;
        }
    }
}
