using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ModelingTools
{
    static class SolidMethds
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PlanarFace> GetAllPlanarFaces(this Solid solid)
        {
            List<PlanarFace> pfs = solid.Faces.OfType<Face>().Where(f => f is PlanarFace).Cast<PlanarFace>().ToList();
            return pfs;
        }

        /// <summary>
        /// 将模型临时转为自由形状对象
        /// </summary>
        public static void Download(this Solid solid, Autodesk.Revit.ApplicationServices.Application app)
        {
            // Builds a free-form element from the solid in a new metric generic model family that
            // is never saved; free-form elements can be made only in a family.
            using (var ff = app.NewFamilyDocument(System.IO.Path.Combine(app.FamilyTemplatePath, "公制常规模型.rft")))
                using (var tt = new Transaction(ff, "test"))
                {
                    // Revit allows elements to be created only inside a started transaction.
                    tt.Start();
                    var fe = FreeFormElement.Create(ff, solid);
                    tt.Commit();
                }
        }
    }
}
