/*
 * Extension helpers on Revit elements: category tests for walls, doors and windows, and the
 * collection of non-empty solids from an element's geometry, which CurvesInPlane and IsOpening
 * both build on. GetAllSolids reads geometry with default Options. When the top level holds at
 * most one object, it also hands that geometry to RecursionObjs, which walks nested instances and
 * geometry elements into the same list. Any exception while reading geometry gives an empty list.
 * WallExt reads a wall's location curve as a Line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using BRIRODORRevit;

namespace Dim
{
    /// <summary>
    /// Revit 元素扩展方法类，提供几何与类型判断的扩展功能
    /// </summary>
    public static class ElementExt
    {
        #region 几何与截面相关扩展方法
        /// <summary>
        /// 获取元素在指定截面上的所有曲线（几何投影）
        /// </summary>
        /// <param name="element">目标Revit元素</param>
        /// <param name="plane">用于截取的平面</param>
        /// <param name="curDoc">当前文档（包含项目坐标系信息）</param>
        /// <param name="transform">链接元素到主项目的坐标变换矩阵</param>
        /// <returns>元素与截面相交产生的曲线列表</returns>
        public static List<Curve> CurvesInPlane(this Element element, Plane plane, Document curDoc, Transform transform)
        {
            // Keeps each planar face whose normal IsParallel to the plane normal and has a
            // positive dot product with the vector that ToPoint().To(plane.Origin) gives from the
            // element's location. Each kept face goes through CurveUiInPlane with the plane,
            // document and transform. Curves whose approximate length is near zero are dropped.
            // The element's Location must be something ToPoint accepts.
            return (from x in GetAllSolids(element, true)

                    from PlanarFace f in x.Faces
                    where f.FaceNormal.IsParallel(plane.Normal) && f.FaceNormal.DotProduct(element.Location.ToPoint().To(plane.Origin)) > 0.0
                    select f into f2

                    from x in f2.CurveUiInPlane(plane, curDoc, transform)
                    where !x.ApproximateLength.NearlyEqual(0.0)
                    select x).ToList();
        }
        #endregion

        #region 元素类型判断扩展方法
        /// <summary>
        /// 判断元素是否为墙体
        /// </summary>
        /// <param name="element">待判断的Revit元素</param>
        /// <returns>若是墙体返回true，否则返回false</returns>
        public static bool IsWall(this Element element)
        {
            // A null element returns false before Category is read.
            return element != null && element.Category.CategoryEquals(BuiltInCategory.OST_Walls);
        }

        /// <summary>
        /// 判断元素是否为门
        /// </summary>
        /// <param name="element">待判断的Revit元素</param>
        /// <returns>若是门返回true，否则返回false</returns>
        public static bool IsDoor(this Element element)
        {
            return element.Category.CategoryEquals(BuiltInCategory.OST_Doors);
        }

        /// <summary>
        /// 判断元素是否为窗
        /// </summary>
        /// <param name="x">待判断的Revit元素</param>
        /// <returns>若是窗返回true，否则返回false</returns>
        public static bool IsWindow(this Element x)
        {
            return x.Category.CategoryEquals(BuiltInCategory.OST_Windows);
        }

        /// <summary>
        /// 判断元素是否为开口（体积为0的元素）
        /// </summary>
        /// <param name="ins">待判断的Revit元素</param>
        /// <returns>若是开口返回true，否则返回false</returns>
        public static bool IsOpening(Element ins)
        {

            // GetAllSolids already drops near-zero-volume solids. An element with no solid
            // geometry, or one whose geometry read throws, therefore sums to 0 and counts as an
            // opening.
            List<Solid> allSolids = GetAllSolids(ins);
            double volumn = 0.0;
            allSolids.ForEach(delegate (Solid x)
            {
                volumn += x.Volume;
            });
            return volumn.NearlyEqual(0.0);
        }

        /// <summary>
        /// 获取元素的所有实体几何(Solid)
        /// </summary>
        /// <param name="element">目标Revit元素</param>
        /// <param name="isInstance">是否处理实例几何（默认为true）</param>
        /// <returns>实体列表，获取失败返回空列表</returns>
        public static List<Solid> GetAllSolids(Element element, bool isInstance = true)
        {
            // If get_Geometry returns null, the LINQ ToList call throws, so that case also ends in
            // the catch and returns an empty list.
            try
            {
                Options options = new Options();

                GeometryElement geometryElement = element.get_Geometry(options);
                List<GeometryObject> list = geometryElement.ToList();
                // The recursion appends to the same list, so the top-level object stays in it
                // alongside any nested solids. The only exception is a GeometryInstance, which is
                // removed when isInstance is true.
                if (list.Count <= 1)
                {
                    RecursionObjs(geometryElement, list, isInstance);
                }
                List<Solid> lis = new List<Solid>();
                // Only Solid objects with non-zero volume survive this pass. A GeometryInstance
                // left in the list when isInstance is false, and any non-solid object, are skipped
                // here.
                foreach (var x in list)
                {
                    if (x is Solid solid)
                    {
                        if (!solid.Volume.NearlyEqual(0.0))
                        {
                            lis.Add(solid);
                        }
                    }
                }
                return lis;
            }
            catch (Exception)
            {
                return new List<Solid>();
            }
        }

        /// <summary>
        /// Depth-first walk that appends every Solid it meets to objs and ignores other geometry
        /// types. Instances are always descended through GetInstanceGeometry; isInstance only
        /// decides whether the instance object itself is removed from the list.
        /// </summary>
        private static void RecursionObjs(GeometryElement geometryElement, List<GeometryObject> objs, bool isInstance)
        {
            foreach (var item in geometryElement)
            {
                if (item is GeometryInstance geometryInstance)
                {
                    if (isInstance)
                    {
                        // When isInstance is set, reaching an instance drops the instance object
                        // itself, keeping what was collected so far and adding its geometry.
                        objs.Remove(geometryInstance);
                    }
                    GeometryElement geoIns = geometryInstance.GetInstanceGeometry();
                    // A null instance geometry is skipped, so the walk continues with the next
                    // sibling.
                    if (geoIns != null)
                    {
                        RecursionObjs(geoIns, objs, isInstance);
                    }
                }
                else if (item is GeometryElement childElement)
                {
                    RecursionObjs(childElement, objs, isInstance);
                }
                else if (item is Solid)
                {
                    objs.Add(item);
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// LocationLine casts Location to LocationCurve and clones its curve as a Line. A curved wall's
    /// location curve gives null through the "as" cast. A wall whose Location is not a
    /// LocationCurve throws NullReferenceException.
    /// </summary>
    public static class WallExt
    {
        /// <summary>
        /// 获取墙体的定位线
        /// </summary>
        /// <param name="wall">目标墙体</param>
        /// <returns>墙体的定位线</returns>
        public static Line LocationLine(this Wall wall)
        {
            LocationCurve locationCurve = wall.Location as LocationCurve;
            return locationCurve.Curve.Clone() as Line;
        }
    }
}
