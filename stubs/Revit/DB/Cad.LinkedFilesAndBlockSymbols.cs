// A stand-in for Revit's API, written for this project's callers: the file behind a linked CAD type, a transform's scale, a CAD block's symbol, parameters in order.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>A path to a file.</summary>
    public partial class ModelPath
    {
        internal ModelPath(string path) { FilePath = path; }
        internal string FilePath { get; }
    }

    public static partial class ModelPathUtils
    {
        public static string ConvertModelPathToUserVisiblePath(ModelPath path) => path.FilePath;
    }

    /// <summary>The file a linked type is loaded from.</summary>
    public partial class ExternalFileReference
    {
        private readonly ModelPath path;
        internal ExternalFileReference(ModelPath path) { this.path = path; }
        public ModelPath GetAbsolutePath() => path;
    }

    public static partial class ExternalFileUtils
    {
        /// <summary>
        /// The model file names the file in the type's string parameter "Path"; a relative path is
        /// taken from the model file's folder.
        /// </summary>
        public static ExternalFileReference GetExternalFileReference(Document document, ElementId elementId)
        {
            var path = document.GetElement(elementId)?.LookupParameter("Path")?.AsString();
            if (path == null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The element is not an external file reference.");
            if (!System.IO.Path.IsPathRooted(path) && document.PathName != "")
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(document.PathName), path);
            }
            return new ExternalFileReference(new ModelPath(path));
        }
    }

    public partial class Transform
    {
        /// <summary>The length of the X basis.</summary>
        public double Scale => BasisX.GetLength();
    }

    public partial class GeometryInstance
    {
        /// <summary>The type the instance places (for a CAD block: the block definition, by name).</summary>
        public Element Symbol { get; internal set; }
    }

    public partial class Element
    {
        /// <summary>The element's parameters in the order they were given.</summary>
        public IList<Parameter> GetOrderedParameters() => Parameters.Cast<Parameter>().ToList();
    }
}

namespace Autodesk.Revit.DB
{
    /// <summary>The type of a linked or imported CAD drawing; a model file names its file in the parameter "Path".</summary>
    public partial class CADLinkType : ElementType { }
}

namespace Autodesk.Revit.DB
{
    public partial class ImportInstance
    {
        /// <summary>A reference on a drawing names the drawing's line nearest the reference's point (its layer is the line's graphics style).</summary>
        public new GeometryObject GetGeometryObjectFromReference(Reference reference)
        {
            var point = reference.GlobalPoint ?? XYZ.Zero;
            return get_Geometry(new Options()).OfType<GeometryInstance>().SelectMany(g => g.GetInstanceGeometry()).OfType<Curve>()
                .OrderBy(c => c.Project(point).Distance).FirstOrDefault();
        }
    }
}
