/*
 * Turns a BoundingBoxXYZ into a box solid by tracing its bottom rectangle in the box's own
 * coordinates and extruding it by the box height. The full flag decides whether the result stays
 * in those coordinates or is moved into model space by the box Transform.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System.Collections.Generic;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// BoundingBoxXYZ类扩展方法
    /// </summary>
    internal static class BoundingBoxMethod
    {
        /// <summary>
        /// 获取包围盒实体
        /// </summary>
        /// <param name="box"></param>
        /// <param name="full"></param>
        /// <returns></returns>
        public static Solid GetSolid(this BoundingBoxXYZ box,bool full)
        {
            Transform transform = box.Transform;
            XYZ p1 = box.Min;
            // The four corners of the bottom face at Min.Z. For Min (0,0,0) and Max (2,3,4) the
            // loop runs (0,0,0), (0,3,0), (2,3,0), (2,0,0) and back, and the extrusion height is
            // 4.
            XYZ p2 = new XYZ(box.Min.X, box.Max.Y, box.Min.Z);
            XYZ p3 = new XYZ(box.Max.X, box.Min.Y, box.Min.Z);
            XYZ p4 = new XYZ(box.Max.X, box.Max.Y, box.Min.Z);
            CurveLoop loop = new CurveLoop();
            loop.Append(Line.CreateBound(p1, p2));
            loop.Append(Line.CreateBound(p2, p4));
            loop.Append(Line.CreateBound(p4, p3));
            loop.Append(Line.CreateBound(p3, p1));
            List<CurveLoop> list = new List<CurveLoop>();
            list.Add(loop);
            Solid s = GeometryCreationUtilities.CreateExtrusionGeometry(list, transform.BasisZ, box.Max.Z- box.Min.Z);
            if (full)
                return s;
            return SolidUtils.CreateTransformed(s,transform);

        }
    }
}
