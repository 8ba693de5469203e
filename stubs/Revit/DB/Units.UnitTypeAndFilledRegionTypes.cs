// A stand-in for Revit's API, written for this project's callers: the pre-2022 unit type, filled-region types, outline containment, resolving failures.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum UnitType { UT_Undefined = -2, UT_Custom = -1, UT_Length = 0, UT_Area, UT_Volume, UT_Angle }

    public partial class FilledRegionType : ElementType { }

    public partial class Outline
    {
        public bool ContainsOtherOutline(Outline other, double tolerance)
        {
            return other.MinimumPoint.X >= MinimumPoint.X - tolerance && other.MinimumPoint.Y >= MinimumPoint.Y - tolerance && other.MinimumPoint.Z >= MinimumPoint.Z - tolerance
                && other.MaximumPoint.X <= MaximumPoint.X + tolerance && other.MaximumPoint.Y <= MaximumPoint.Y + tolerance && other.MaximumPoint.Z <= MaximumPoint.Z + tolerance;
        }
    }

    public partial class FailuresAccessor
    {
        /// <summary>Resolving a warning here removes it.</summary>
        public void ResolveFailures(IList<FailureMessageAccessor> failures)
        {
            foreach (var f in failures.ToList())
            {
                DeleteWarning(f);
            }
        }
    }

}
