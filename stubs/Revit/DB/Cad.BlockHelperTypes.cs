// A stand-in for Revit's API, written for this project's callers: types a CAD block helper holds in fields.
namespace Autodesk.Revit.DB
{
    public enum FamilyPlacementType { }

    /// <summary>Finds the nearest element along a ray. The stand-in has no ray casting: it is only held in fields here.</summary>
    public partial class ReferenceIntersector { }

    /// <summary>A reference found by a ray, with its distance. Only named in signatures here.</summary>
    public partial class ReferenceWithContext { }
}
