/*
 * Holds the values IsSolidIntersectComplete derives for a hole: host face, location point, height,
 * width, depth, angle and rotate line.
 */
using Autodesk.Revit.DB;

namespace PartialCut
{
    public class HoleInfo
    {
        internal PlanarFace hostface { get; set; }
        internal XYZ locationPoint { get; set; }
        internal double height { get; set; }
        internal double width { get; set; }
        internal double deep { get; set; }
        internal double angle { get; set; }
        internal Line rotateline { get; set; }
        /// <summary>
        /// Stores the arguments as given, with no checks; null or default values are kept
        /// unchanged.
        /// </summary>
        internal HoleInfo(PlanarFace hostFace, XYZ locationPoint, double height, double width, double deep, double angle, Line rotateline)
        {
            this.hostface = hostFace;
            this.locationPoint = locationPoint;
            this.height = height;
            this.width = width;
            this.deep = deep;
            this.angle = angle;
            this.rotateline = rotateline;
        }
    }
}
