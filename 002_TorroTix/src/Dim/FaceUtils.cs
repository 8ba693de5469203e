/*
 * Geometry queries over Revit elements and planar faces, with all lengths in feet.
 * GetAllFaceContainRef and GetAllSolids read an element's geometry with references, flatten nested
 * instances through RecursionObjs, and keep solids with positive volume and area. The face filters
 * (up, down, side, vertical, horizontal, along a vector) all start from GetAllPlanarFaceContainRef
 * and differ only in the normal test. DistToParallelFace supplies the signed gap that
 * GetMaxDisPFace and MaxDistanceFace compare between pairs of faces.
 */
using Autodesk.Revit.DB;
using BRIRODORRevit;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dim
{
    public static class FaceUtils
    {
        public static bool IsInPlane(this PlanarFace face , Plane plane )
        {
            // Takes the start point of each edge as the face's corners and counts those within 1
            // mm of the plane. The result is true only when exactly four points pass.
            return face.Pts().Where(x=>XYZExt.DistanceToPFace(x,plane ) < 1d.ToFeet()).Count() == 4;
        }

        public static List<Curve> EdgeCurves(this Face face )
        {
            List< Curve> curves =new List<Curve>();
            // Every loop is flattened into one list, so outer boundary and hole edges are mixed
            // together in loop order.
            foreach(CurveLoop curveLoop in face.GetEdgesAsCurveLoops())
            {
                foreach (Curve curve in curveLoop)
                {
                    curves.Add(curve);
                }
            }
            return curves;
        }

        public static List<XYZ>Pts(this Face face)
        {
            return face.EdgeCurves().Select(x => x.StartPoint()).ToList();
        }

        public static double DistToParallelFace(this PlanarFace face , PlanarFace other )
        {
            // A zero cross product means the normals are parallel or opposite. Non-parallel faces
            // get 0, which callers that require a positive distance then skip.
            if(face.FaceNormal.CrossProduct(other.FaceNormal).IsZeroLength() )
            {
                // The result is signed, measured along the other face's normal. For example, with
                // origins 0 ft and 3 ft apart on Z and the other normal +Z, the result is 3. If
                // that normal points -Z, the result is -3.
                XYZ vec = other.Origin - face.Origin;
                return vec.DotProduct(other.FaceNormal);
            }
            return 0;
        }




        internal static List<PlanarFace > GetMaxDisPFace(this IEnumerable<PlanarFace > verticalFaces)
        {
            PlanarFace firstFace  = null; 
            PlanarFace secondFace = null;
            var max = 0.0 ;
            // This checks each unordered pair once (j starts after i). A pair replaces the current
            // best only when its distance is positive, the normals are not reported perpendicular,
            // and it beats the stored maximum by more than 25 mm. This 25 mm margin is larger than
            // 0.1.ToFeet_2(), so it decides.
            for (int i = 0; i < verticalFaces.Count(); i++)
            {
                 var planarFace = verticalFaces.ElementAt(i);
                for (int j = i+1; j < verticalFaces.Count(); j++)
                {
                     var other = verticalFaces.ElementAt(j);
                    var dis = planarFace.DistToParallelFace(other);
                    // For example, a first pair 300 mm apart beats max 0 and is stored. A later
                    // pair 310 mm apart exceeds it by only 10 mm and is ignored.
                    var chazhi = Math.Abs(dis) - Math.Abs(max);
                    if(chazhi >0.1.ToFeet_2() && !planarFace.FaceNormal.IsPerp(other.FaceNormal ) && dis >0 && chazhi > 25d.MilliMeterToFeet())
                    {
                        max = dis;
                        firstFace = planarFace;
                        secondFace = other;
                    }
                }
            }
            // When no pair passes, both entries are null.
            return new List<PlanarFace>()  {firstFace,secondFace};
        }

        /// <summary>
        /// 获取包含引用的所有面
        /// </summary>
        public static List<Face> GetAllFaceContainRef(this Element element, bool isInstance = true)
        {
            List<Face> faceList = new List<Face>() ;
            // With isInstance true, non-visible objects are included and nested instances use
            // instance geometry. With it false, they use symbol geometry. References are needed so
            // the faces can be used as dimension references. The active view selects which
            // geometry Revit returns.
            Options opt = new Options()
            {
                ComputeReferences = true,                            // 设置返回的几何图形包含引用
                View = element.Document.ActiveView ,            // 获取当前视图（VIEW3D视图时可显示几何图形）
                IncludeNonVisibleObjects = isInstance
            };
            GeometryElement geomElem = element.get_Geometry(opt);    // 获取图元几何图形
            if (geomElem == null)
            {
                return faceList;
            }
            var objs = new List<GeometryObject>();
            RecursionObjs(geomElem, objs,isInstance );
            foreach (var geometryObject in objs)                     // 遍历几何图形，直到拾取到实体（Solid）
            {
                // Zero-volume or zero-area solids are dropped, so empty solids in the geometry
                // contribute no faces.
                if (geometryObject is Solid solid && solid.Volume > 0 && solid.SurfaceArea > 0)
                {
                    foreach (Face face in solid.Faces)
                    {
                        faceList.Add(face);
                    }
                }
            }
            return faceList;

        }

        public static List<Solid> GetAllSolids(this Element element, bool isInstance = true)
        {
            List<Solid> soldList = new List<Solid>();
            Options opt = new Options()
            {
                ComputeReferences = true,                            // 设置返回的几何图形包含引用
                View = element.Document.ActiveView ,            // 获取当前视图（VIEW3D视图时可显示几何图形）
                IncludeNonVisibleObjects = isInstance
            };
            GeometryElement geomElem = element.get_Geometry(opt);    // 获取图元几何图形
            if (geomElem == null)
            {
                return soldList;
            }
            var objs = new List<GeometryObject>();
            RecursionObjs(geomElem, objs,isInstance );
            foreach (var geometryObject in objs)                     // 遍历几何图形，直到拾取到实体（Solid）
            {
                // This uses the same filter as GetAllFaceContainRef, but keeps whole solids
                // instead of their faces.
                if (geometryObject is Solid solid && solid.Volume > 0 && solid.SurfaceArea > 0)
                {
                    soldList.Add (solid);
                }
            }
            return soldList;

        }

        static void RecursionObjs(GeometryElement geometryElement, List<GeometryObject> objs,bool isInstance )
        {
            foreach (var geometryObject in geometryElement)          // 遍历几何图形
            {
                // Nested GeometryInstances are opened recursively, so the output holds only leaf
                // objects. Instance geometry is in model coordinates and symbol geometry is in the
                // family's own coordinates, so isInstance also decides which space the faces lie
                // in.
                if (geometryObject is GeometryInstance geometryInstance)  // 几何图形是实例（GeometryInstance）
                {
                     //获取当前视图下的几何图形（Instance Geometry）
                    GeometryElement geometryElem2 = geometryInstance.GetInstanceGeometry();
                    if(isInstance )
                    {
                         geometryElem2 = geometryInstance.GetInstanceGeometry();
                    }
                    else
                    {
                         geometryElem2 = geometryInstance.GetSymbolGeometry();
                    }

                    RecursionObjs(geometryElem2, objs, isInstance );
                }
                else if (geometryObject != null)
                {
                    objs.Add(geometryObject);
                }
            }
        }



        public static List<PlanarFace> GetAllPlanarFaceContainRef(this Element element,bool isInstance =true)
        {
            var ps = element.GetAllFaceContainRef(isInstance );
            // Curved faces are dropped, so every filter below sees only PlanarFace.
            return ps.Where(x=>x is PlanarFace).Cast<PlanarFace>().ToList() ;
        }
        public static List<PlanarFace> GetToUpFace(this Element element, bool isInstance = true)
        {
            var faces = element.GetAllPlanarFaceContainRef(isInstance);
            var collection = faces.Where(x => x.FaceNormal.IsSameDirectionTo(XYZ.BasisZ));
            return collection.ToList();
        }

        public static List<PlanarFace> GetToDownFace(this Element element, bool isInstance = true)
        {
            var faces = element.GetAllPlanarFaceContainRef(isInstance);
            // Unlike GetToUpFace, this compares the normal with -Z directly at a 0.01 tolerance.
            var collection = faces.Where(x => x.FaceNormal.IsAlmostEqualTo(-XYZ.BasisZ,  0.01));
            return collection.ToList();
        }


        public static List<PlanarFace> GetSideFacesContainRef(this Element element , bool isInstance = true)
        {
            var faces = element.GetAllPlanarFaceContainRef(isInstance );
            // This keeps faces with horizontal normals, meaning the element's vertical sides. It
            // uses the same test as GetAllVerticalFaces.
            var collection = faces.Where(x => XYZExt.IsParallelWithXoy(x.FaceNormal));
            return collection.ToList();
        }
        public static List<PlanarFace> GetToVectorFace(this Element element,XYZ vector, bool isInstance = true)
        {
            var faces = element.GetAllPlanarFaceContainRef(isInstance);
            // The normal is compared with the vector as given at a 0.001 tolerance, so the vector
            // is expected to be unit length.
            var collection = faces.Where(x => x.FaceNormal.IsAlmostEqualTo(vector , 0.001));
            return collection.ToList();
        }
        public static List<PlanarFace> GetAllVerticalFaces(this Element element, bool isInstance = true)
        {
            var faces = element.GetAllPlanarFaceContainRef(isInstance);

            var collection = faces.Where(x => XYZExt.IsParallelWithXoy(x.FaceNormal ));
            return collection.ToList();
        }

        public static List<PlanarFace> GetAllHorizontalFaces(this Element element, bool isInstance = true)
        {
            var faces = element.GetAllPlanarFaceContainRef(isInstance);

            // This keeps faces whose normal IsParallel reports parallel to Z within 0.01.
            var collection = faces.Where(x => BrirodorXYZExtend.IsParallel(x.FaceNormal, XYZ.BasisZ ,0.01));
            return collection.ToList();
        }

        public static List<Edge> GetAllEdges(this Element ele)
        {
            List<Edge> list = new List<Edge>();
            // Default options carry no view, and only top-level solids are read. Solids inside
            // GeometryInstances are not expanded, and there is no volume filter here.
            var opts = new Options();
            opts.ComputeReferences = true;
            var xx = ele.get_Geometry(opts);
            foreach (var item in xx)
            {
                var solid = item as Solid;
                if (solid != null)
                {
                    foreach (Edge edge in solid.Edges)
                    {
                        list.Add(edge);
                    }
                }
            }
            return list;
        }

        public static List<Edge> GetAllEdgeCurves(this Element ele)
        {
            List<Edge> list = new List<Edge>();
            // This builds the same edge list as GetAllEdges, by the same steps.
            var opts = new Options();
            opts.ComputeReferences = true;
            var xx = ele.get_Geometry(opts);
            foreach (var item in xx)
            {
                var solid = item as Solid;
                if (solid != null)
                {
                    foreach (Edge edge in solid.Edges)
                    {
                        list.Add(edge);
                    }
                }
            }
            return list;
        }

        public static KeyValuePair<PlanarFace, PlanarFace> MaxDistanceFace(List<PlanarFace>  faces)
        {
            double num = 0.0;
            KeyValuePair<PlanarFace, PlanarFace> result = default(KeyValuePair<PlanarFace, PlanarFace>);
            for (int i = 0; i < faces.Count; i++)
            {
                PlanarFace planarFace = faces[i];
                for (int j = i + 1; j < faces.Count; j++)
                {
                    PlanarFace planarFace2 = faces[j];
                    double num2 = planarFace.DistToParallelFace(planarFace2);
                    // Only positive signed distances count, so which face comes first in the pair
                    // matters. With no qualifying pair, the result is the default pair, with both
                    // faces null.
                    if (num2 > num)
                    {
                        num = num2;
                        result = new KeyValuePair<PlanarFace, PlanarFace>(planarFace, planarFace2);
                    }
                }
            }
            return result;
        }
    }

}
