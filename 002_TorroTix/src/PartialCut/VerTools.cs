using Autodesk.Revit.DB;

namespace PartialCut
{
    /// <summary>
    /// Vector helpers: the normal of a planar face, and a vector square to a given one.
    /// </summary>
    public static class VerTools
    {
        public static XYZ GetPlanarNormal(PlanarFace planarFace)
        {
            return planarFace.FaceNormal;
        }

        /// <summary>
        /// A unit vector square to xyz: the horizontal one turned 90° from it, or X for a vertical
        /// xyz.
        /// </summary>
        public static XYZ GetAnyVerticalXYZ(this XYZ xyz)
        {
            if (new XYZ(xyz.X, xyz.Y, 0).IsZeroLength())
            {
                return XYZ.BasisX;
            }
            return new XYZ(-xyz.Y, xyz.X, 0).Normalize();
        }
    }
}
