using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// Solid类扩展方法
    /// </summary>
    internal static class SolidMethds
    {
       
        /// <summary>
        /// 获取所有平面
        /// </summary>
        /// <param name="solid"></param>
        /// <returns></returns>
        public static List<PlanarFace> GetAllPlanarFaces(this Solid solid)
        {
            // Only planar faces are returned; curved faces are dropped.
            return solid.Faces.OfType<Face>().Where(f=>f is PlanarFace).Cast<PlanarFace>().ToList() ;
        }
        /// <summary>
        /// 测试实体
        /// </summary>
        /// <param name="solid"></param>
        /// <param name="app"></param>
        public static void Download(this Solid solid,Application app)
        {
             // Each call creates a new unsaved metric generic model family, the only kind of
             // document that takes a free-form element, and writes the solid into it as one; the
             // document is left open.
             var newDoc = app.NewFamilyDocument(System.IO.Path.Combine(app.FamilyTemplatePath, "公制常规模型.rft"));
                    var t0 = new Transaction(newDoc);
                    t0.Start("事务1");
                    FreeFormElement ffe = FreeFormElement.Create(newDoc, solid);
                    t0.Commit();
        }
    }
}
