// A stand-in for Revit's API, written for this project's callers: the arc's origin, a point's UV on a plane, and the in-place solid boolean.
using System;

namespace Autodesk.Revit.DB
{
    public partial class Arc
    {
        /// <summary>The arc's centre.</summary>
        public XYZ Origin => Center;
    }

    public partial class Plane
    {
        /// <summary>The point's coordinates along the plane's X and Y vectors, from its origin.</summary>
        public UV ProjectOnto(XYZ point) => new UV((point - Origin).DotProduct(XVec), (point - Origin).DotProduct(YVec));
    }

    public static partial class BooleanOperationsUtils
    {
        /// <summary>The stand-in's solids are fixed boxes: the result is the box arithmetic of ExecuteBooleanOperation, handed back.</summary>
        public static Solid ExecuteBooleanOperationModifyingOriginalSolid(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
            => ExecuteBooleanOperation(solid0, solid1, booleanType);
    }
}
