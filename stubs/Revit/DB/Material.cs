// A stand-in for Revit's API, written for this project's callers: materials (BatchDeleteForm).
namespace Autodesk.Revit.DB
{
    public partial class Material : Element { }
}
