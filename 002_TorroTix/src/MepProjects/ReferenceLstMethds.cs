/*
 * Copies a list of References, in order, into a new ReferenceArray, the collection type that Revit
 * API calls such as dimension creation take.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// List<Reference>类扩展方法
    /// </summary>
    internal static class ReferenceLstMethds
    {
        /// <summary>
        /// 转换为ReferenceArray
        /// </summary>
        /// <param name="refes"></param>
        /// <returns></returns>
        public static ReferenceArray ToArray(this List<Reference> refes)
        {
            ReferenceArray array = new ReferenceArray();
            refes.ForEach(r => array.Append(r));
            return array;
        }
    }
}
