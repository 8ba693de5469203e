// A stand-in for Revit's API, written for this project's callers: families, linked or imported CAD instances, saving a document, the build string.
namespace Autodesk.Revit.DB
{
    public partial class ImportInstance
    {
        /// <summary>True for a linked CAD file, false for an imported one.</summary>
        public bool IsLinked { get; internal set; }
    }

    public partial class Document
    {
        /// <summary>The stand-in keeps models in memory: saving writes nothing.</summary>
        public void Save()
        {
            if (ActiveTransaction != null)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("A transaction is open.");
            }
        }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class ControlledApplication
    {
        public string VersionBuild { get; set; } = "20220101_1515(x64)";
    }
}
