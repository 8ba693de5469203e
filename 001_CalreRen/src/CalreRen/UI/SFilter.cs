/*
 * Builds Revit selection filters for picking parts of imported CAD drawings. Every element check
 * accepts only import instances whose type is a CAD link type. Each factory pairs that check with
 * a reference check. The reference check tests the reference type, and for curves also the
 * geometry kind and for blocks the stable representation. AllowElement records the element's
 * document, and AllowReference later passes that document to the reference check so it can resolve
 * the reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CalreRen.UI
{
    public class SFilter : ISelectionFilter
    {
        public SFilter(Func<Element, bool> func, Func<Reference, XYZ, Document, bool> func2 = null)
        {
            Func = func;
            Func2 = func2;
        }

        private Func<Element, bool> Func { get; }
        private Func<Reference, XYZ, Document, bool> Func2 { get; }
        private Document doc;


        public bool AllowElement(Element elem)
        {
            if (elem != null)
                doc = elem.Document;
            return Func(elem);
        }
        public bool AllowReference(Reference reference, XYZ position)
        {
            // The document given to the reference check is the one from the last non-null element
            // that AllowElement saw, so element checks must run before reference checks.
            return Func2(reference, position, doc);
        }
        #region 通用过滤器
        /// <summary>
        /// 判断是否CAD的方法
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        static bool IsCAD(Element elem)
        {
            //判断条件1.元素类型是不是导入实例
            if (elem is ImportInstance)
            {
                ImportInstance e = (ImportInstance)elem;
                ElementId idtype = e.GetTypeId();
                //判断条件2.导入实例的类型元素是不是CAD链接类型
                if (elem.Document.GetElement(idtype) is CADLinkType)
                {
                    return true;
                }
            }
            // Reached for elements that are not import instances and for import instances whose
            // type is not a CADLinkType.
            return false;
        }
        /// <summary>
        /// 用于识别曲线的过滤条件
        /// </summary>
        /// <returns></returns>
        public static SFilter CurveFilter()
        {
            //判断元素类是不是CAD链接类型
            Func<Element, bool> func = (elem) => IsCAD(elem);
            SFilter f = new SFilter(func, (r, p, d) =>
            {
                // The reference is resolved in the recorded document, and a reference that does
                // not point to an import instance is rejected.
                if (d.GetElement(r) is ImportInstance e)
                {
                    if (r.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_LINEAR)
                    {
                        // A linear reference can point to other geometry, so the resolved object
                        // must also be a Line, PolyLine or Arc.
                        GeometryObject obj = e.GetGeometryObjectFromReference(r);
                        if (obj is Line || obj is PolyLine || obj is Arc)//这里有几个可用的过滤条件，为了保险我选择用obj作为过滤
                        {
                            return true;
                        }
                    }
                }
                return false;
            });
            return f;
        }
        /// <summary>
        /// 用于识别文字的过滤条件
        /// </summary>
        /// <returns></returns>
        public static SFilter TextFilter()
        {
            Func<Element, bool> func = (elem) => IsCAD(elem);
            SFilter f = new SFilter(func, (r, p, d) =>
            {
                if (d.GetElement(r) is ImportInstance e)
                {
                    // Text is matched by the surface reference type alone, with no further
                    // geometry check.
                    if (r.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE)
                    {
                        return true;
                    }
                }
                return false;
            });
            return f;
        }
        /// <summary>
        /// 用于识别填充的过滤条件
        /// </summary>
        /// <returns></returns>
        public static SFilter HatchFilter()
        {
            Func<Element, bool> func = (elem) => IsCAD(elem);
            SFilter f = new SFilter(func, (r, p, d) =>
            {
                if (d.GetElement(r) is ImportInstance e)
                {
                    // This is the same linear test as CurveFilter but without the geometry kind
                    // check, so any linear reference in the import passes, including curves.
                    if (r.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_LINEAR)
                    {
                        return true;
                    }
                }
                return false;
            });
            return f;
        }
        /// <summary>
        /// 用于识别块的过滤条件(包括块下非嵌套元素，嵌套块，嵌套块中元素)
        /// </summary>
        /// <returns></returns>
        public static SFilter BlockFilter()
        {
            Func<Element, bool> func = (elem) => IsCAD(elem);
            SFilter f = new SFilter(func, (r, p, d) =>
            {
                if (d.GetElement(r) is ImportInstance e)
                {
                    if (r.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_INSTANCE)
                    {
                        // The stable representation is a colon-separated string, and the position
                        // of its last INSTANCE token tells the kinds of block content apart.
                        string stable = r.ConvertToStableRepresentation(d);
                        List<string> ss = stable.Split(':').ToList();
                        // LastIndexOf returns -1 when there is no INSTANCE token, which fails the
                        // test. If INSTANCE is the sixth token, the index is 5 and the reference
                        // passes; if it is the seventh, the index is 6 and it fails.
                        int index = ss.LastIndexOf("INSTANCE");
                        if (index == 5 || index == 8)//8为block下直接的非嵌套曲线，5为嵌套块
                        {
                            return true;
                        }
                    }
                }
                return false;
            });
            return f;
        }
        /// <summary>
        /// 用于识别所有CAD的过滤条件
        /// </summary>
        /// <returns></returns>
        public static SFilter AllFilter()
        {
            Func<Element, bool> func = (elem) => IsCAD(elem);
            SFilter f = new SFilter(func, (r, p, d) =>
            {
                // Any reference passes, so only the element check limits the pick to CAD link
                // imports.
                return true;
            });
            return f;
        }
        #endregion
    }
}
