// A stand-in for Revit's API, written for this project's callers: duct and pipe insulation elements.
namespace Autodesk.Revit.DB.Mechanical
{
    public partial class DuctInsulation : Element
    {
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipeInsulation : Element
    {
    }
}
