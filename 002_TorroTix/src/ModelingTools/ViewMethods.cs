using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace ModelingTools
{
    /// <summary>
    /// Extension methods for View objects.
    /// </summary>
    internal static class ViewMethods
    {
        /// <summary>
        /// Returns whether the view is a plan view
        /// </summary>
        /// <param name="view">view</param>
        /// <returns>flag</returns>
        public static bool IsViewPlane(this View view)
        {
            View v = view as View3D;

            // True only for non-3D views whose ViewDirection is +Z within tolerance.
            return v == null && view.ViewDirection.IsAlmostEqualTo(XYZ.BasisZ);

        }
        /// <summary>
        /// Returns the transformation of the model coordinate system to the view coordinate system
        /// </summary>
        /// <param name="view">view</param>
        /// <returns>Transform</returns>
        public static Transform GetViewTransform(this View view)
        {
            // Maps view coordinates (right, up, ViewDirection) into model space; its Inverse maps
            // model points into the view.
            Transform transform = Transform.Identity;
            transform.Origin = view.Origin;
            transform.BasisX = view.RightDirection;
            transform.BasisY = view.UpDirection;
            transform.BasisZ = view.ViewDirection;
            return transform;
        }

        /// <summary>
        /// Returns the solid object of the Crop Box for the view, which is not trimmed by the annotation Crop Box
        /// </summary>
        /// <param name="view">view</param>
        /// <returns>solid</returns>
        public static Solid GetSolid(this View view)
        {
            ViewCropRegionShapeManager viewCropRegionShape = view.GetCropRegionShapeManager();
            List<CurveLoop> curveLoops = viewCropRegionShape.GetCropShape().ToList();
            // Extruded opposite to ViewDirection by 10000 mm, about 32.8 feet; the crop shape must
            // consist of closed planar loops.
            Solid solid = GeometryCreationUtilities.CreateExtrusionGeometry(curveLoops, view.ViewDirection.Negate(), 10000 / 304.8);
            return solid;
        }



        /// <summary>
        /// Returns the type of the view
        /// </summary>
        /// <param name="view">view</param>
        /// <returns>type name</returns>
        public static string GetTypeName(this View view)
        {
            // Sheets and 3D views are checked first, before the parameter value and the plane
            // test.
            bool isPlane = view.IsViewPlane() || view.ViewType == ViewType.Elevation || view.ViewType == ViewType.Section;
            if (view is ViewSheet || view is View3D)
            {
               return "图框";
            }                      
            else if(view.GetparameterValueByID(new ElementId(-2000331)) != "???")
            {
                return view.GetparameterValueByID(new ElementId(-2000331));
            }
            else { return isPlane ? "平立截" : "样板"; }

        }

        /// <summary>
        /// Returns the value of the parameter for the specified identifier
        /// </summary>
        /// <param name="view">view</param>
        /// <param name="id">parameter id</param>
        /// <returns>parameter value</returns>
        public static string GetparameterValueByID(this View view, ElementId id)
        {
            // The id's integer is cast straight to BuiltInParameter, so only built-in parameter
            // ids make sense here. "???" is returned when the view lacks the parameter or it has
            // no value.
            Parameter p = view.get_Parameter((BuiltInParameter)id.IntegerValue);
            return p != null && p.HasValue ? view.GetParameterValue(p.Definition.Name) : "???";
        }
    }
}
