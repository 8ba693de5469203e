/*
 * Collects every element of class T in the document into a new list, using Revit's class filter.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EllaTor
{
    /// <summary>
    /// 文档扩展
    /// </summary>
    public static class DocumentExtension
    {
        /// <summary>
        /// 文档中该类的全部图元
        /// </summary>
        public static List<T> GetCollector<T>(this Document doc) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();
        }
    }
}
