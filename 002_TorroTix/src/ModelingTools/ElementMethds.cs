/*
 * Extension helpers that pull geometry and location data from Revit elements. GetSolids reads
 * fine-detail geometry, including non-visible objects, and keeps each solid with positive volume,
 * whether it sits at top level or one level inside a geometry instance. GetSolid picks the largest
 * of these by volume, and GetUnionSolid merges a list into one solid. The other helpers read a
 * location's start height or curve, or find a parameter by its display name.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ModelingTools
{
    /// <summary>
    /// Extension method for elements
    /// </summary>
    internal static class ElementMethds
    {
        /// <summary>
        /// Returns a list of solids for elements
        /// </summary>
        /// <param name="ele">element</param>
        /// <returns>List(solid)</returns>
        public static List<Solid> GetSolids(this Element ele)
        {
            List<Solid> solids = new List<Solid>();
            // ComputeReferences makes the faces of the returned solids carry a Reference, and
            // IncludeNonVisibleObjects also brings in geometry hidden in views.
            Options options = new Options
            {
                DetailLevel = ViewDetailLevel.Fine,
                ComputeReferences = true,
                IncludeNonVisibleObjects = true
            };
            GeometryElement geometryEle = ele.get_Geometry(options);
            foreach (var item in geometryEle)
            {
                // Zero-volume solids, such as empty ones, are dropped.
                if (item is Solid && (item as Solid).Volume > 0)
                {
                    solids.Add(item as Solid);
                }
                else
                {

                    if (item is GeometryInstance)
                    {
                        var geometryInstance = item as GeometryInstance;
                        // GetInstanceGeometry returns the instance's geometry already placed in
                        // model coordinates; only one nesting level is searched.
                        var geometryElement = geometryInstance.GetInstanceGeometry();
                        foreach (var item2 in geometryElement)
                            if (item2 is Solid && (item2 as Solid).Volume > 0)
                                solids.Add(item2 as Solid);
                    }
                }
            }
            return solids;
        }

        /// <summary>
        /// Returns a solid Union of  solids
        /// </summary>
        /// <param name="solids">solids</param>
        /// <returns>solid</returns>
        public static Solid GetUnionSolid(this List<Solid> solids)
        {
            Solid unionSolid = null;
            // An empty list gives null and a single solid is returned as is; otherwise the solids
            // fold left, e.g. [A, B, C] gives (A ∪ B) ∪ C.
            if (solids.Count <= 0)
            {
                return unionSolid;
            }
            else if (solids.Count == 1)
            {
                return solids[0];
            }
            else
            {
                unionSolid = solids[0];
                for (int i = 1;i<solids.Count;i++)
                {
                   unionSolid = BooleanOperationsUtils.ExecuteBooleanOperation(unionSolid, solids[i], BooleanOperationsType.Union);
                }
                return unionSolid;
            }
        }

        /// <summary>
        /// Returns the largest solid of the specified element
        /// </summary>
        /// <param name="ele">element</param>
        /// <returns>solid</returns>
        public static Solid GetSolid(this Element ele)
        {
            List<Solid> solids = ele.GetSolids();
            if (solids != null && solids.Count > 0)
            { 
                // WhereMax is keyed on Volume, and the first of its results is taken as the
                // largest solid.
                return solids.Cast<Solid>().WhereMax(s=>s.Volume).FirstOrDefault();                     

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the height of the location curve start point for the element
        /// </summary>
        /// <param name="ele">element</param>
        /// <returns>height of the location curve start point</returns>
        public static double GetHeight(this Element ele)
        {
            // Only the start point of a location curve is read, so a sloped element reports the Z
            // of its first end; any location that is not a LocationCurve is handled as a
            // LocationPoint.
            Location location = ele.Location;
            double lowheight;
            if (location is LocationCurve)
            {
                LocationCurve locationCurve = ele.Location as LocationCurve;
                Curve curve = locationCurve.Curve;
                lowheight = curve.GetEndPoint(0).Z;
                return lowheight;
            }
            else
            {
                LocationPoint locationPoint = ele.Location as LocationPoint;
                XYZ pt = locationPoint.Point;
                lowheight = pt.Z;
                return lowheight;
            }
        }
        /// <summary>
        /// Returns the Line of the Locaton for the element
        /// </summary>
        /// <param name="ele">The element</param>
        /// <returns>line</returns>
        public static Curve GetlocationCurve(this Element ele)
        {
            Curve transform;
            if (ele.Location is LocationCurve locationCurve)
                transform = locationCurve.Curve;
            else
            {
                LocationPoint locationPoint = ele.Location as LocationPoint;
                XYZ pt = locationPoint.Point;
                transform = Line.CreateBound(pt, pt.Add(new XYZ(0, 0, 10 / 304.8)));
            }
            return transform;
        }

        /// <summary>
        /// Returns an element's parameter
        /// </summary>
        /// <param name="ele">element</param>
        /// <param name="str">parameter name</param>
        /// <returns>parameter</returns>
        public static Parameter GetParameter(this Element ele,string str)
        {
            // Matches the definition's display name exactly and returns the first hit; with
            // duplicate names, whichever comes first in the element's parameter set wins, and no
            // match gives null.
            foreach (Parameter p in ele.Parameters)
            {
                if (p.Definition.Name == str)
                    return p;
            }
            return null;

        }

    }
}
