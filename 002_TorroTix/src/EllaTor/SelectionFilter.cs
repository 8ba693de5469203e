/*
 * Adapts two delegates to Revit's ISelectionFilter, one judging elements and one judging
 * references, and rejects anything whose delegate throws.
 */
using System;
using System.Runtime.CompilerServices;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace EllaTor
{
    /// <summary>
    /// 模型选择器
    /// </summary>
    public class SelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// Set from each element AllowElement sees, so AllowReference gets the document of the last
        /// element checked, or null before any.
        /// </summary>
        private Document doc;

        private Func<Element, bool> Func { get; }
        private Func<Reference, XYZ, Document, bool> Func2 { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="func"></param>
        /// <param name="func2"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SelectionFilter(Func<Element, bool> func, Func<Reference, XYZ, Document, bool> func2 = null)
        {
            Func = func;
            Func2 = func2;
        }

        /// <summary>
        /// 过滤器过滤
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AllowElement(Element elem)
        {
            try
            {
                doc = elem?.Document;
                // A throwing predicate rejects the element, and the exception is reported.
                return Func(elem);
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
                return false;
            }
        }

        /// <summary>
        /// 参考定位过滤
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AllowReference(Reference reference, XYZ position)
        {
            try
            {
                // func2 defaults to null; calling it then throws and is caught, so without it
                // every reference is rejected.
                return Func2(reference, position, doc);
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
                return false;
            }
        }
    }
}
