// A stand-in for Revit's API, written for this project's callers: model text, closing a document, and the macros namespace that some files import without using any of it.
namespace Autodesk.Revit.DB
{
    public partial class ModelText : Element
    {
        public string Text { get; set; } = "";
    }

    public partial class Document
    {
        public bool Close(bool saveModified) => Application.CloseDocument(this);
    }
}

namespace Autodesk.Revit.DB.Macros
{
    public partial class ApplicationEntryPoint { }
}

namespace Autodesk.Revit.DB
{
    public enum DisplayStyle { Undefined = -1, Wireframe = 1, HLR = 2, Shading = 3, ShadingWithEdges = 4, Rendering = 6, Realistic = 7, FlatColors = 8, RealisticWithEdges = 9 }
}
