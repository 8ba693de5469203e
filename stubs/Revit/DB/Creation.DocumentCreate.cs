// A stand-in for Revit's API, written for this project's callers: the document's creation object (doc.Create).
namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        internal Document(Autodesk.Revit.DB.Document owner) { Owner = owner; }
        internal Autodesk.Revit.DB.Document Owner { get; }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public Autodesk.Revit.Creation.Document Create => new Autodesk.Revit.Creation.Document(this);
    }
}
