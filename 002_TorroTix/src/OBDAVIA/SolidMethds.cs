/*
 * Extensions on Solid: GetAllPlanarFaces returns the solid's planar faces in face order, and
 * Download creates a FreeFormElement from the solid in its own transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace OBDAVIA
{
    static class SolidMethds
    {
        public static List<PlanarFace> GetAllPlanarFaces(this Solid solid)
        {
            return solid.Faces.OfType<Face>().Where(f => f is PlanarFace).OfType<PlanarFace>().ToList();
        }

        //调试用方法
        public static void Download(this Solid solid,Autodesk.Revit.ApplicationServices.Application app)
        {
            // The element goes into the first document in app.Documents, and First() throws when
            // no document is open.
            var doc = app.Documents.Cast<Document>().First();

            var trans = new Transaction(doc);
            trans.Start("00000");
            var freeFormElement = FreeFormElement.Create(doc, solid);
            trans.Commit();
        }
    }

}
