/*
 * Filters a solid's planar faces, either by whether IsPointInPlanarFace accepts a point or by
 * normal direction. Non-planar faces are never included, and results keep the order of
 * Solid.Faces.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO
{
    public static class SolidExtension
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PlanarFace> GetPointInPlanarFaceList(this Solid solid, XYZ point)
        {
            List<PlanarFace> facelist = new List<PlanarFace>();
            foreach (var face in solid.Faces)
            {
                if (face is PlanarFace)
                {
                    var planarFace = face as PlanarFace;
                    if (planarFace.IsPointInPlanarFace(point))
                        facelist.Add(planarFace);
                }
            }
            return facelist;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PlanarFace> GetNormaEqualPlanarFaceList(this Solid solid, XYZ normal)
        {
            List<PlanarFace> facelist = new List<PlanarFace>();
            foreach (var face in solid.Faces)
            {
                if (face is PlanarFace)
                {
                    var planarFace = face as PlanarFace;
                    // Both the normal and its reverse match, so opposite faces of a box both
                    // appear. IsAlmostEqualTo uses Revit's default tolerance.
                    if (planarFace.FaceNormal.IsAlmostEqualTo(normal) || planarFace.FaceNormal.IsAlmostEqualTo(-normal))
                        facelist.Add(planarFace);
                }
            }
            return facelist;
        }
    }
}
