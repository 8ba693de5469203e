using Autodesk.Revit.DB;
#if RVT2020 || RVT2021 || RVT2022 || RVT2023 || RVT2024
using Autodesk.Revit.DB.Structure;
#endif
using Autodesk.Revit.UI;
namespace Dim
{
    public static class ViewExt
    {
        /// <summary>
        /// 激活默认视图空白
        /// </summary>
        public  static void SetDefaultSketchPlane(this View view)
        {
            //设置默认草图平面
            Plane plane = Plane.CreateByNormalAndOrigin(view.ViewDirection, view.Origin);
            view.SketchPlane = SketchPlane.Create(view.Document, plane);
        }

        public static Plane ViewPlane(this ViewPlan view)
        {
            var cutPlanElevation = view.CutPlanElevation();
            XYZ HasPoint = new XYZ(0, 0, cutPlanElevation);
            Plane pleft = Plane.CreateByNormalAndOrigin(new XYZ(0, 0, 1), HasPoint);
            return pleft;
        }

        /// <summary>
        /// 获取图元视图的切面标高
        /// </summary>
        public static double CutPlanElevation(this ViewPlan viewPlan)
        {
            PlanViewRange planViewRange = viewPlan.GetViewRange();
            ElementId id = planViewRange.GetLevelId(PlanViewPlane.CutPlane);
            Level baseLevel = viewPlan.Document.GetElement(id) as Level;
            double baseLeveHeight = baseLevel.Elevation + planViewRange.GetOffset(PlanViewPlane.CutPlane) ;
            return baseLeveHeight;
        }
    }
}
