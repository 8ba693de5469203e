/*
 * Small Revit helpers: collectors for a view's CAD imports and for typed elements, the
 * shared-parameter file path, a category list, the rotation of a view's work plane, and XML and
 * string parsing with fallbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;

namespace RevitAddInUtility
{
    /// <summary>
    /// 文档工具。
    /// </summary>
    public static class DocumentUtils
    {
        /// <summary>
        /// 视图中的 CAD 导入（链接或导入的图纸）。
        /// </summary>
        public static IList<ImportInstance> GetDetailCADInstances(View view)
        {
            // The view-scoped collector returns only the imports visible in that view, not every
            // import in the document.
            return new FilteredElementCollector(view.Document, view.Id).OfClass(typeof(ImportInstance)).Cast<ImportInstance>().ToList();
        }

        /// <summary>
        /// Revit 当前使用的共享参数文件。
        /// </summary>
        public static string GetSharedParameterFile(Document doc)
        {
            return doc.Application.SharedParametersFilename;
        }

        /// <summary>
        /// 文档中某类的元素里满足条件的。
        /// </summary>
        public static List<Element> GetElementsBy(Document doc, Func<Element, bool> filter, Type type)
        {
            // OfClass narrows the set inside Revit first; the delegate then runs in memory on each
            // remaining element.
            return new FilteredElementCollector(doc).OfClass(type).Where(filter).ToList();
        }

        /// <summary>
        /// 类别表：先列自定义（非内置）类别，Revit 内置的类别在后。未填写时为空。
        /// </summary>
        public static List<CategoryTypeItem> CategoryTypeModel { get; } = new List<CategoryTypeItem>();
    }

    /// <summary>
    /// 类别表的一项。
    /// </summary>
    public class CategoryTypeItem
    {
        public Category Cat { get; set; }

        public bool bIsBulitIn { get; set; }
    }

    /// <summary>
    /// 视图的工作平面。
    /// </summary>
    public class WPPlain
    {
        public WPPlain(Plane plane)
        {
            Plane = plane;
        }

        public Plane Plane { get; }

        /// <summary>
        /// 工作平面 X 方向绕 Z 轴相对项目 X 轴的转角（弧度）。
        /// </summary>
        public double RotAngle
        {
            get
            {
                // Atan2 gives radians in (-π, π]: an XVec of (0,1,0) gives π/2, and (-1,0,0) gives
                // π.
                return Plane == null ? 0.0 : Math.Atan2(Plane.XVec.Y, Plane.XVec.X);
            }
        }
    }

    public static class HelixTool
    {
        /// <summary>
        /// 视图当前的工作平面；视图没有工作平面时为水平面（转角 0）。
        /// </summary>
        public static WPPlain GetActiveWPPlain(View view)
        {
            // The plane is null when the view has no sketch plane, which RotAngle then reads as 0.
            return new WPPlain(view.SketchPlane == null ? null : view.SketchPlane.GetPlane());
        }
    }

    public static class XmlExtension
    {
        /// <summary>
        /// 属性值；没有该属性时为 ""。
        /// </summary>
        public static string Attr(this XElement element, string name)
        {
            XAttribute attr = element.Attribute(name);
            return attr == null ? "" : attr.Value;
        }

        /// <summary>
        /// 转为整数；不是整数时为 0。
        /// </summary>
        public static int ConvertToInt(this string text)
        {
            int value;
            // Parsing uses the current culture. "12" gives 12, while "12.5", "abc" and null all
            // give 0, the same result as "0".
            return int.TryParse(text, out value) ? value : 0;
        }
    }
}
