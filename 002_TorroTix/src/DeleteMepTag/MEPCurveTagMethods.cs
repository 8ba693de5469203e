using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace DeleteMepTag
{
    /// <summary>
    /// 管线标记扩展方法
    /// </summary>
    public static class MEPCurveTagMethods
    {
        /// <summary>The tags in the document that tag this curve.</summary>
        public static List<Element> GetRelationTags(this MEPCurve mep, Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(IndependentTag)).WhereElementIsNotElementType()
                .Cast<IndependentTag>().Where(t => t.GetTaggedLocalElementIds().Contains(mep.Id)).Cast<Element>().ToList();
        }
    }
}
