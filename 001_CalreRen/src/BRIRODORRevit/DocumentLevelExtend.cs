/*
 * Extends Document with a query that returns every Level element, found with a class filter and
 * cast to Level.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace BRIRODORRevit
{
    public static class DocumentLevelExtend
    {
        /// <summary>
        /// 获取文档中的所有标高
        /// </summary>
        public static IEnumerable<Level> GetMyLevels(this Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>();
        }
    }
}
