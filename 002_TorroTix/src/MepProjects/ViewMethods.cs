/*
 * Extension helpers for Revit views: classifying section-like views, building a transform from the
 * view axes, extruding the crop shape into a solid, labelling a view's kind, and reading a
 * parameter as text.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// View类扩展方法
    /// </summary>
    internal static class ViewMethods
    {
        /// <summary>
        /// 判断是否是剖面视图
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public static bool IsViewPlane(this View view)
        {
            var section = view as ViewSection;
            if(section!=null)
            {
              // True only for ViewSection instances of type DetailSection, Section or Elevation;
              // any other view, plans included, gives false.
              return section.ViewType == ViewType.DetailSection || section.ViewType == ViewType.Section || section.ViewType == ViewType.Elevation;
            }
            return false;
        }
        /// <summary>
        /// 获取视图转换
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public static Transform GetViewTransform (this View view )
        {
            // Starts from the identity and replaces the origin and all three bases, so view X, Y
            // and Z map to the right, up and view directions.
            Transform transform = Transform.Identity;
            transform.Origin = view.Origin;
            transform.BasisX = view.RightDirection;
            transform.BasisY = view.UpDirection;
            transform.BasisZ = view.ViewDirection;
            return transform;

        }
        /// <summary>
        /// 获取视图框的实体
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public static Solid GetSolid(this View view)
        {
            ViewCropRegionShapeManager vcrm = view.GetCropRegionShapeManager();
            List<CurveLoop> list = vcrm.GetCropShape().ToList();
            // The crop shape is extruded away from the viewer, opposite ViewDirection, by the depth
            // of the view's crop box.
            Solid s = GeometryCreationUtilities.CreateExtrusionGeometry(list, view.ViewDirection.Negate(), view.CropBox.Max.Z - view.CropBox.Min.Z);
            return s;
        }
        /// <summary>
        /// 获取视图图标名称
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public static string GetTypeName(this View view)
        {
            // Sheets are tested first because a ViewSheet is also a View. Templates get their own
            // label, and every other view gets the plain view label.
            if (view is ViewSheet)
            {
                return "图纸";
            }
            else if (view is View)
            {
                if (view.IsTemplate)
                    return "样板";
                return "视图";

            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 通过参数ID获取参数值
        /// </summary>
        /// <param name="view"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetparameterValueByID(this View view,ElementId id)
        {
             Parameter p=view.get_Parameter(id);
            try
            {
               // Doubles are converted from internal feet to millimetres by 304.8, so 10 feet
               // gives "3048"; other storage types use the display string. A missing parameter
               // leaves p null, and the resulting exception is caught and returned as an empty
               // string.
               return p.StorageType==StorageType.Double? (view.get_Parameter(id).AsDouble()*304.8).ToString():view.get_Parameter(id).AsValueString();
            }catch (Exception)
            {
                return "";
            }
        }
    }
}
