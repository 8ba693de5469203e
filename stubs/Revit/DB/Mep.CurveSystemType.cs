// A stand-in for Revit's API, written for this project's callers: the system type a new pipe or duct keeps.
namespace Autodesk.Revit.DB
{
    internal static class MepCurveSystemTypeExtensions
    {
        /// <summary>Keeps the system type given to Create in the curve's system type parameter, where it is read back.</summary>
        internal static T KeepSystemType<T>(this T curve, BuiltInParameter parameter, ElementId systemTypeId) where T : Element
        {
            curve.get_Parameter(parameter).Load(systemTypeId ?? ElementId.InvalidElementId, StorageType.ElementId);
            return curve;
        }
    }
}
