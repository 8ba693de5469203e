/*
 * Extension helpers that pull geometry, elevation, location curves and parameters from Revit
 * elements. GetSolids walks the element's geometry into nested instances and gathers solids that
 * have volume. GetSolid and GetUnionSolid reduce such a list to its largest member or to one
 * Boolean union. GetParameter looks on the element first and then on its type element.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// Element类扩展方法
    /// </summary>
    internal static class ElementMethds
    {
        /// <summary>
        /// 获取所有Solids
        /// </summary>
        /// <param name="ele"></param>
        /// <returns></returns>
        public static List<Solid> GetSolids(this Element ele)
        {
            List<Solid> result = new List<Solid>();
            // References are computed so that faces of the returned solids carry a Reference,
            // which stable-reference conversions need; invisible geometry is left out.
            Options op = new Options();
            op.ComputeReferences = true;
            op.IncludeNonVisibleObjects = false;
            GeometryElement geometryElement = ele.get_Geometry(op);
            if (geometryElement != null)
            {
                List<Solid> solids = new List<Solid>();
                // Three levels are searched: solids directly on the element, solids inside a
                // GeometryInstance, and solids inside an instance nested in that one; deeper
                // nesting is not visited. The exact type test keeps only objects whose runtime
                // type is Solid, and zero-volume solids are dropped at every level.
                foreach (GeometryObject o in geometryElement)
                {
                    if (o.GetType() == typeof(Solid))
                    {
                        Solid solid = o as Solid;
                        if (solid.Volume > 0.0)
                            solids.Add(solid);
                    }
                    else if (o is GeometryInstance)
                    {
                        GeometryInstance geometryInstance = o as GeometryInstance;
                        // GetInstanceGeometry returns the instance's geometry already placed by
                        // the instance transform, so the collected solids share model coordinates.
                        GeometryElement instanceGeometry = geometryInstance.GetInstanceGeometry();
                        foreach (GeometryObject o2 in instanceGeometry)
                        {
                            if (o2.GetType() == typeof(Solid))
                            {
                                Solid solid = o2 as Solid;
                                if (solid.Volume > 0.0)
                                    solids.Add(solid);
                            }
                            else if (o2 is GeometryInstance)
                            {
                                GeometryInstance nestedInstance = o2 as GeometryInstance;
                                GeometryElement nestedGeometry = nestedInstance.GetInstanceGeometry();
                                foreach (GeometryObject o3 in nestedGeometry)
                                {
                                    if (o3.GetType() == typeof(Solid))
                                    {
                                        Solid solid = o3 as Solid;
                                        if (solid.Volume > 0.0)
                                            solids.Add(solid);
                                    }
                                }
                            }
                        }

                    }
                }
                // When the element has no geometry, the empty list created at the start is
                // returned, never null.
                result = solids;
            }
            return result;
        }
        /// <summary>
        /// 获取布尔并集实体
        /// </summary>
        /// <param name="solids"></param>
        /// <returns></returns>
        public static Solid GetUnionSolid(this List<Solid> solids)
        {
            // An empty list gives null. Otherwise the solids are unioned left to right into a
            // running result, so a one-item list returns that solid itself.
            if (solids.Count == 0)
                return null;
            Solid result = solids[0];
            for (int i = 1; i < solids.Count; i++)
            {
                result = BooleanOperationsUtils.ExecuteBooleanOperation(result, solids[i], BooleanOperationsType.Union);

            }
            return result;
        }
        /// <summary>
        /// 获取构件实体
        /// </summary>
        /// <param name="ele"></param>
        /// <returns></returns>
        public static Solid GetSolid(this Element ele)
        {
            List<Solid> solids = ele.GetSolids();
            // Picks the first solid whose volume equals the largest volume in the list. On an
            // empty list Find never calls the predicate and returns null.
            return solids.Find(s=>s.Volume==solids.Max(s1=>s1.Volume));
        }
        /// <summary>
        /// 获取构件高程
        /// </summary>
        /// <param name="ele"></param>
        /// <returns></returns>
        public static double GetHeight(this Element ele)
        {
            // Returns the Z of the location point, or of the start point of the location curve;
            // elements with any other kind of location, or none, get -10.0.
            Location ol = ele.Location;
            if (ol is LocationPoint) 
            {
                LocationPoint l1= ol as LocationPoint;
                return l1.Point.Z;
            }else if (ol is LocationCurve)
            {
                LocationCurve l1 = ol as LocationCurve;
               return l1.Curve.GetEndPoint(0).Z;
            }
            return -10.0;
        }
        /// <summary>
        /// 获取构件定位线
        /// </summary>
        /// <param name="ele"></param>
        /// <returns></returns>
        public static Curve GetlocationCurve(this Element ele)
        {
            Location ol = ele.Location;  
            // Only elements placed by a curve are handled here; any other Location makes l1 null.
            LocationCurve l1 = ol as LocationCurve;
            return l1.Curve;
        }
        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Parameter GetParameter(this Element ele,string str)
        {
            // Matches on the parameter's definition name and returns the first match in the
            // element's parameter set.
            foreach (Parameter item in ele.Parameters)
            {
                if(item.Definition.Name==str)
                {
                    return item;
                }
            }
            // When the instance has no such parameter, the search repeats once on its type
            // element. Because that element is an ElementType, the second call stops there, and
            // null comes back when neither has the name.
            if(!(ele is ElementType) && ele.GetTypeId() != ElementId.InvalidElementId)
            {
                return ele.Document.GetElement(ele.GetTypeId()).GetParameter(str);
            }
            return null;

        }
    }
}
