// A stand-in for Revit's API, written for this project's callers: linked models that the JSON model names.
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB
{
    internal static partial class ModelFile
    {
        /// <summary>
        /// A RevitLinkInstance's "link": the model file it places, relative to the host's file, read as the host is
        /// and loaded once into the application's documents; the instance's "point" moves it (GetTransform).
        /// </summary>
        private static void LoadLink(Application application, Document host, Element element, string link)
        {
            var path = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(host.PathName), link));
            var linked = application.Documents.Cast<Document>().FirstOrDefault(d => d.PathName == path) ?? Read(application, path);
            linked.IsLinked = true;
            application.Documents.Insert(linked);
            ((RevitLinkInstance)element).LinkDocument = linked;
        }
    }
}
