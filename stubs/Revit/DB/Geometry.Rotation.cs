// A stand-in for Revit's API, written for this project's callers: rotation about an axis through the origin (Transform.CreateRotation), for 001_CalreRen's REVIT_XYZ and 002_TorroTix's CADTable.
namespace Autodesk.Revit.DB
{
    public partial class Transform
    {
        /// <summary>A rotation about an axis through the origin (right hand rule, radians).</summary>
        public static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);

    }
}
