/*
 * Data holder pairing a planar face with a projected point, two distances and a height.
 */
using Autodesk.Revit.DB;

namespace MiviRel
{
    public class FaceInfo
    {
        public PlanarFace Pf { get; set; }
        public XYZ ProjectPoint { get; set; }
        public double DisToSt { get; set; }
        public double DisToHole { get; set; }
        public double Height { get; set; }
    }
}
