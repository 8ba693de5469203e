/*
 * Lists the dimension types that doc still lacks. Types are collected from resourceDoc when it is
 * given, and otherwise from doc itself. A type is returned when doc.IsTypeExist reports no match
 * for its name and family name.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DocGarvotia;

namespace Dim
{
    public static partial class DocExt
    {
        /// <summary>
        ///     得到文档DimensionType集合
        /// </summary>
        /// <param name="resourceDoc">来源文档，若未传入则从文档图元收集</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<DimensionType> GetDimtypeList(this Document doc, Document resourceDoc = null)
        {
            var dims = resourceDoc == null
            ? new FilteredElementCollector(doc).OfClass(typeof(DimensionType)).Cast<DimensionType>().ToList()
            : new FilteredElementCollector(resourceDoc).OfClass(typeof(DimensionType)).Cast<DimensionType>().ToList();
            // The returned items are DimensionType elements of the searched document, in collector
            // order. Nothing is copied into doc here.
            List<DimensionType> needLoadDims = new List<DimensionType>();
            foreach (var currentDim in dims)
            {
                var isExit = doc.IsTypeExist(currentDim.Name, currentDim.FamilyName);
                if (!isExit)
                {
                    needLoadDims.Add(currentDim);
                }
            }
            return needLoadDims;
        }
    }
}
