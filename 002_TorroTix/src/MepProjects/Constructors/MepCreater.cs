using Autodesk.Revit.DB;
using System.Linq;

namespace MepProjects.Constructors
{
    /// <summary>
    /// 管线创建
    /// </summary>
    public static class MepCreater
    {
        /// <summary>
        /// 按样板管线创建新管线: a copy of the template curve (same class, type, level and
        /// parameters) laid along the given line. Runs inside the caller's transaction.
        /// </summary>
        public static Element NewMep(Document doc, Line line, MEPCurve template)
        {
            ElementId id = ElementTransformUtils.CopyElement(doc, template.Id, XYZ.Zero).First();
            Element mep = doc.GetElement(id);
            (mep.Location as LocationCurve).Curve = line;
            return mep;
        }
    }
}
