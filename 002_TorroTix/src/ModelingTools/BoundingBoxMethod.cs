/*
 * Turns a BoundingBoxXYZ into a box-shaped Solid: the four bottom corners are taken at Min.Z in
 * the box's own coordinates, mapped through its Transform into model space, joined into a closed
 * loop and extruded along the transform's Z axis by the box height.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace ModelingTools
{
    /// <summary>
    /// The extension method of boundingBoxXYZ element
    /// </summary>
    internal static class BoundingBoxMethod
    {

        /// <summary>
        /// Return boundingBoxXYZ into solid
        /// </summary>
        /// <param name="box">boundingBoxXYZ element</param>
        /// <param name="full">full</param>
        /// <returns>solid</returns>        
        public static Solid GetSolid(this BoundingBoxXYZ box, bool full)
        {
            Transform transform = box.Transform;
            // Corners run Min-Min, Max-Min, Max-Max, Min-Max, so each line starts where the last
            // one ended and the loop closes; a box with zero width or depth gives coincident
            // points, which Line.CreateBound rejects.
            XYZ pt1 = transform.OfPoint(new XYZ(box.Min.X, box.Min.Y, box.Min.Z));
            XYZ pt2 = transform.OfPoint(new XYZ(box.Max.X, box.Min.Y, box.Min.Z));
            XYZ pt3 = transform.OfPoint(new XYZ(box.Max.X, box.Max.Y, box.Min.Z));
            XYZ pt4 = transform.OfPoint(new XYZ(box.Min.X, box.Max.Y, box.Min.Z));

            CurveLoop cu1 = CurveLoop.Create
                        (
                            new List<Curve>
                            {Line.CreateBound(pt1,pt2),
                            Line.CreateBound(pt2,pt3),
                            Line.CreateBound(pt3,pt4),
                            Line.CreateBound(pt4,pt1)
                            }
                        );
            // The height comes from local Z; e.g. Min.Z 0 and Max.Z 3 extrude 3 units from the
            // transformed bottom face.
            Solid solidBox = GeometryCreationUtilities.CreateExtrusionGeometry
                                                                    (new List<CurveLoop>
                                                                    {
                                                                        cu1
                                                                    }, transform.BasisZ, box.Max.Z - box.Min.Z);
            return solidBox;
        }

    }

}
