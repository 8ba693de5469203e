/*
 * Extension methods that read Revit element geometry and data. GetSolids gathers non-empty solids
 * from several geometry reads. GetSolid keeps those above a small volume and returns one, or
 * unions several through GetUnionSolid. GetHeight estimates an element's vertical extent from the
 * first solid it finds, while GetlocationCurve and GetParameter read the location line and a
 * parameter by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace OBDAVIA
{
    static class  ElementMethds
    {
        /// <summary>
        /// Reads the geometry four times (default options, Fine with hidden objects, Coarse, and
        /// Coarse with hidden objects) and keeps each solid that has faces and positive volume. The
        /// first two reads also open GeometryInstance entries; the Coarse reads take only top-level
        /// solids. Nothing removes repeats, so one shape can appear several times in the list.
        /// </summary>
        public static List<Solid> GetSolids(this Element ele)
        {
            var lst = new List<Solid>();
            var op = new Options() { ComputeReferences = true };
            var ge = ele.get_Geometry(op);
            if (ge != null)
            {
                foreach (GeometryObject go in ge)
                {
                    var solid = go as Solid;
                    if (solid != null)
                    {
                        // A solid is kept only if it has at least one face and a volume above
                        // zero.
                        if (solid.Faces != null && solid.Faces.Size > 0)
                            if (solid.Volume > 0)
                                lst.Add(solid);
                    }
                    else
                    {
                        var geoIns = go as GeometryInstance;
                        if (geoIns != null)
                        {
                            // GetInstanceGeometry gives the instance's geometry already placed in
                            // model coordinates.
                            var ge2 = geoIns.GetInstanceGeometry();
                            foreach (GeometryObject go2 in ge2)
                            {
                                solid = go2 as Solid;
                                if (solid != null)
                                    if (solid.Faces != null && solid.Faces.Size > 0)
                                        if (solid.Volume > 0)
                                            lst.Add(solid);
                            }
                        }
                    }
                }
            }

            // Fine detail with IncludeNonVisibleObjects can add geometry the default read leaves
            // out, alongside the solids already found.
            var ge3 = ele.get_Geometry(new Options() { ComputeReferences = true, DetailLevel = ViewDetailLevel.Fine, IncludeNonVisibleObjects = true });
            if (ge3 != null)
            {
                foreach (GeometryObject go in ge3)
                {
                    var solid = go as Solid;
                    if (solid != null)
                    {
                        if (solid.Faces != null && solid.Faces.Size > 0)
                            if (solid.Volume > 0)
                                lst.Add(solid);
                    }
                    else
                    {
                        var geoIns = go as GeometryInstance;
                        if (geoIns != null)
                        {
                            var ge2 = geoIns.GetInstanceGeometry();
                            foreach (GeometryObject go2 in ge2)
                            {
                                solid = go2 as Solid;
                                if (solid != null)
                                    if (solid.Faces != null && solid.Faces.Size > 0)
                                        if (solid.Volume > 0)
                                            lst.Add(solid);
                            }
                        }
                    }
                }
            }
            // The Coarse reads do not open GeometryInstance entries, so a family instance's solids
            // come only from the two reads above.
            var gee = ele.get_Geometry(new Options() { ComputeReferences = true, DetailLevel = ViewDetailLevel.Coarse });
            if (gee != null)
            foreach (GeometryObject go in gee)
            {
                var solid3 = go as Solid;
                if (solid3 != null)
                    if (solid3.Faces != null && solid3.Faces.Size > 0)
                        if (solid3.Volume > 0)
                            lst.Add(solid3);
            }

            // Same as the previous read, with hidden objects included.
            var gee2 = ele.get_Geometry(new Options() { ComputeReferences = true, DetailLevel = ViewDetailLevel.Coarse, IncludeNonVisibleObjects = true });
            if (gee2 != null)
            foreach (GeometryObject go in gee2)
            {
                var solid = go as Solid;
                if (solid != null)
                    if (solid.Faces != null && solid.Faces.Size > 0)
                        if (solid.Volume > 0)
                            lst.Add(solid);
            }

            return lst;
        }

        /// <summary>
        /// 合并形体
        /// </summary>
        public static Solid GetUnionSolid(this List<Solid> solids)
        {
            // Unions the list left to right, so [A, B, C] gives (A ∪ B) ∪ C. A union that throws
            // is skipped and the running result kept, so if A ∪ B fails the result is A ∪ C. An
            // empty list gives null, and a single solid is returned as is.
            if (solids.Count() > 0)
            {
                var s = solids[0];
                for (var i = 1; i < solids.Count(); i++)
                {
                    try
                    {
                        s = BooleanOperationsUtils.ExecuteBooleanOperation(s, solids[i], BooleanOperationsType.Union);
                    }
                    catch
                    {

                    }
                }

                return s;
            }
            return null;
        }

        /// <summary>
        /// 取形体，多个形体则合并
        /// </summary>
        public static Solid GetSolid(this Element ele)
        {
            List<Solid> solids;

            // Solids at or below 0.000001 in volume are dropped, and with none left the result is
            // null. Repeats from GetSolids are unioned with each other too.
            solids = ele.GetSolids().Where(x => x.Volume > 0.000001).ToList();
            if (solids.Count > 0)
            {
                if (solids.Count == 1)
                {
                    if (solids[0].Volume > 0.000001)
                        return solids[0];
                }
                else
                {
                    var resultSolid = solids.GetUnionSolid();
                    if (resultSolid != null)
                        return resultSolid;
                }
            }
            return null;
        }

        /// <summary>
        /// 高度取Height到Max的差值
        /// </summary>
        public static double GetHeight(this Element ele)
        {
            // Tries three option sets in turn: the active view, then Fine detail with hidden
            // objects, then defaults without hidden objects. Each attempt stops at the first solid
            // above 0.00001 in volume. A top-level solid gives its bounding box height, Max.Z
            // minus Min.Z; a solid inside an instance gives its box's Max.Z minus GetLocationZ().
            // If no read yields such a solid, 3 is returned.
            var operation = new Options() { ComputeReferences = false, IncludeNonVisibleObjects = true, View = ele.Document.ActiveView };

            var ge = ele.get_Geometry(operation);
            if (ge != null)
            {
                foreach (GeometryObject go in ge)
                {
                    var solid = go as Solid;
                    if (solid != null && solid.Volume > 0.00001)
                    {
                        return solid.GetBoundingBox().Max.Z - solid.GetBoundingBox().Min.Z;
                    }
                    else
                    {
                        var geoIns = go as GeometryInstance;
                        if (geoIns != null)
                        {
                            var ge2 = geoIns.GetInstanceGeometry();
                            foreach (GeometryObject go2 in ge2)
                            {
                                solid = go2 as Solid;
                                if (solid != null && solid.Volume > 0.00001)
                                {
                                    {
                                        // For an instance solid, the height is measured from the
                                        // element's GetLocationZ value up to the top of the
                                        // solid's box, not from the box bottom.
                                        return solid.GetBoundingBox().Max.Z - ele.GetLocationZ();
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // Second attempt, used only when the view-based read found no solid; it ignores the
            // view and asks for Fine detail.
            operation = new Options() { ComputeReferences = true, IncludeNonVisibleObjects = true, DetailLevel = ViewDetailLevel.Fine };
            ge = ele.get_Geometry(operation);
            if (ge != null)
            {
                foreach (GeometryObject go in ge)
                {
                    var solid = go as Solid;
                    if (solid != null && solid.Volume > 0.00001)
                    {
                        return solid.GetBoundingBox().Max.Z-solid.GetBoundingBox().Min.Z;
                    }
                    else
                    {
                        var geoIns = go as GeometryInstance;
                        if (geoIns != null)
                        {
                            var ge2 = geoIns.GetInstanceGeometry();
                            foreach (GeometryObject go2 in ge2)
                            {
                                solid = go2 as Solid;
                                if (solid != null && solid.Volume > 0.00001)
                                {

                                    {
                                        return solid.GetBoundingBox().Max.Z - ele.GetLocationZ();
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // Last attempt, with default detail and no hidden objects.
            operation = new Options() { ComputeReferences = true, IncludeNonVisibleObjects = false };
            ge = ele.get_Geometry(operation);
            if (ge != null)
            {
                foreach (GeometryObject go in ge)
                {
                    var solid = go as Solid;
                    if (solid != null && solid.Volume > 0.00001)
                    {
                        return solid.GetBoundingBox().Max.Z - solid.GetBoundingBox().Min.Z;
                    }
                    else
                    {
                        var geoIns = go as GeometryInstance;
                        if (geoIns != null)
                        {
                            var ge2 = geoIns.GetInstanceGeometry();
                            foreach (GeometryObject go2 in ge2)
                            {
                                solid = go2 as Solid;
                                if (solid != null && solid.Volume > 0.00001)
                                {

                                    {
                                        return solid.GetBoundingBox().Max.Z - ele.GetLocationZ();
                                    }
                                }

                            }
                        }
                    }
                }
            }

            return 3;
        }

        /// <summary>
        /// 取定位线
        /// </summary>
        public static Curve GetlocationCurve(this Element ele)
        {
            // Point-located elements give null at once; otherwise the result is the Curve of a
            // LocationCurve, or null for any other or missing Location.
            if (ele.Location is LocationPoint) return null;

            var lc = ele.Location as LocationCurve;
            if (lc != null)
                return lc.Curve;

            return null;
        }

        /// <summary>
        /// 取参数
        /// </summary>
        public static Parameter GetParameter(this Element ele, string str)
        {
            // Returns the first parameter whose definition name equals str exactly, case included,
            // in the order ele.Parameters yields them. Parameters without a Definition, or whose
            // name read throws, are skipped, and null means none matched.
            foreach (Parameter p in ele.Parameters)
            {
                if (p.Definition != null)
                {
                    try
                    {
                        if (p.Definition.Name == str)
                        {
                            return p;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return null;
        }

    }
}
