using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ModelingTools
{
    /// <summary>
    /// Extension methods for Face objects.
    /// </summary>
    internal static class FaceMethods
    {
       /// <summary>
       /// Returns the distance between two surfaces 
       /// </summary>
       /// <param name="face1">face1</param>
       /// <param name="face2">face2</param>
       /// <returns>distance</returns>
       public static double DistanceToFace(this PlanarFace face1, PlanarFace face2)
        {
            // Signed offset of face1's origin from face2's along face1's normal.
            XYZ normal = face1.FaceNormal;
            Transform transform = Transform.Identity;
            double distance;
            // For +X, +Y or +Z normals the coordinate difference is used directly; a translation
            // leaves vectors unchanged, so the factor is normal · normal, 1 for a unit normal.
            // Example: normal +X with origins at X 5 and 2 gives 3; a negative result means face1
            // lies behind face2. Other normals, -X included, take the general branch.
            if (normal.IsAlmostEqualTo(XYZ.BasisX))
            {
                transform = Transform.CreateTranslation(new XYZ(1,0,0));
                distance = (face1.Origin.X - face2.Origin.X) * (transform.OfVector(face1.FaceNormal)).DotProduct(face1.FaceNormal);
            }
            else if (normal.IsAlmostEqualTo(XYZ.BasisY))
            {
                transform = Transform.CreateTranslation(new XYZ(0, 1, 0));
                distance = (face1.Origin.Y - face2.Origin.Y) * (transform.OfVector(face1.FaceNormal)).DotProduct(face1.FaceNormal);
            }
            else if (normal.IsAlmostEqualTo(XYZ.BasisZ))
            {
                transform = Transform.CreateTranslation(new XYZ(0, 0, 1));
                distance = (face1.Origin.Z - face2.Origin.Z) * (transform.OfVector(face1.FaceNormal)).DotProduct(face1.FaceNormal);
            }
            else
            {
                transform = Transform.CreateTranslation(face1.FaceNormal.Normalize());               
                distance = (face1.Origin - face2.Origin).DotProduct(normal) * (transform.OfVector(face1.FaceNormal)).DotProduct(face1.FaceNormal);
            }
            
            return distance;
        }

        /// <summary>
        /// Returns the reference of the surface on the dynamic linked model  
        /// </summary>
        /// <param name="face">face</param>
        /// <param name="ele">A solid unique to dynamic link elements</param>
        /// <param name="linkIns">a dynamic link instance</param>
        /// <param name="doc">project</param>
        /// <returns>reference</returns> 
        public static Reference GetLinkRef(this PlanarFace face, Element ele, RevitLinkInstance linkIns, Document doc)
        {
            // The link document is searched by ele's id; null when it holds no such element.
            Document ldoc = linkIns.GetLinkDocument();
            Element linkEle = ldoc.GetElement(ele.Id);
            if (linkEle == null)
                return null;
            // The face reference is rebuilt on the linked element, wrapped as a link reference and
            // round-tripped through the host's stable string so it is parsed in doc.
            string stableid = face.GetRef(linkEle, ldoc).CreateLinkReference(linkIns).ConvertToStableRepresentation(doc);
            Reference linkRef = Reference.ParseFromStableRepresentation(doc, stableid);
            return linkRef;     
        }

        /// <summary>
        /// Returns the reference of the surface on the dynamic linked model  
        /// </summary>
        /// <param name="face">face</param>
        /// <param name="linkIns">dynamic link instance</param>
        /// <param name="doc">project</param>
        /// <returns>reference</returns>
        public static Reference GetLinkRef(this PlanarFace face, RevitLinkInstance linkIns, Document doc)
        {
            Document ldoc = linkIns.GetLinkDocument();
            // Only the link's translation is removed; the rotation part of the link transform is
            // not applied.
            XYZ origin = face.Origin - linkIns.GetTransform().Origin;
            // First wall in the link whose largest solid has a face onto which origin projects
            // within 0.01 foot.
            Wall unique = new FilteredElementCollector(ldoc)
                                    .OfClass(typeof(Wall))
                                    .ToElements()
                                    .Cast<Wall>()
                                    .FirstOrDefault(x => x.GetSolid() != null
                                        && x.GetSolid().Faces.Cast<Face>().Any(f => f.Project(origin) != null && f.Project(origin).Distance < 0.01));
            if (unique == null)
                return null;
            string stableid = face.GetRef(unique, ldoc).CreateLinkReference(linkIns).ConvertToStableRepresentation(doc);
            Reference linkRef = Reference.ParseFromStableRepresentation(doc, stableid);
            return linkRef;

        }
        /// <summary>
        /// 返回动态链接模型上楼梯的构件的Reference  
        /// </summary>
        /// <param name="face">面</param>
        /// <param name="linkIns">动态链接实例</param>
        /// <param name="doc">项目</param>
        /// <returns>楼梯的引用</returns>
        public static Reference GetStairsLinkRef(this PlanarFace face, RevitLinkInstance linkIns, Document doc)
        {
            Document ldoc = linkIns.GetLinkDocument();
            // Here the link translation is removed, then the point is flattened to XOZ.
            XYZ origin = (face.Origin - linkIns.GetTransform().Origin).ToZero();
            PlanarFace target = null;
            // 100 / 304.8 is 100 mm in feet; only faces nearer than that are kept.
            double min = 100 / 304.8;
            foreach (Autodesk.Revit.DB.Architecture.Stairs stairs in new FilteredElementCollector(ldoc)
                                    .OfClass(typeof(Autodesk.Revit.DB.Architecture.Stairs))
                                    .ToElements()
                                    .Cast<Autodesk.Revit.DB.Architecture.Stairs>())
            {
                foreach (Solid solid in stairs.GetStairsSolids<Autodesk.Revit.DB.Architecture.StairsPath>()
                                .Concat(stairs.GetStairsSolids<Autodesk.Revit.DB.Architecture.StairsLanding>()))
                {
                    foreach (Face item in solid.Faces)
                    {
                        PlanarFace planarFace = item as PlanarFace;
                        // Only planar run or landing faces with the same normal as face are
                        // candidates.
                        if (planarFace == null || !planarFace.FaceNormal.IsAlmostEqualTo(face.FaceNormal))
                            continue;
                        double distance = planarFace.Origin.ToZero().DistanceTo(origin);
                        // Zero distance is skipped, so a face exactly at origin is never chosen;
                        // the nearest remaining face wins.
                        if (distance > 0 && distance < min)
                        {
                            min = distance;
                            target = planarFace;
                        }
                    }
                }
            }
            // Faces read without ComputeReferences may carry no Reference, and that case returns
            // null.
            if (target == null || target.Reference == null)
            {
                return null;
            }
            string uniqueid = target.Reference.CreateLinkReference(linkIns).ConvertToStableRepresentation(doc);
            Reference ldocRef = Reference.ParseFromStableRepresentation(doc, uniqueid);
            return ldocRef;
        }
        /// <summary>
        /// Returns the reference of the grid in the dynamic linking model 
        /// </summary>
        /// <param name="grid">defaut grid</param>
        /// <param name="linkIns">Dynamic linked instance</param>
        /// <param name="doc">project</param>
        /// <returns>reference</returns>
        public static Reference GetLinkRef(this Grid grid, RevitLinkInstance linkIns, Document doc)
        {
            Document ldoc = linkIns.GetLinkDocument();
            // Grids are matched by name only, and the first match is used.
            var unique = new FilteredElementCollector(ldoc)
                      .OfClass(typeof(Grid))
                      .ToElements()
                      .Cast<Grid>()
                      .FirstOrDefault(x => x.Name == grid.Name);
            if (unique==null)
                return null;
            // The linked grid's reference is wrapped as a link reference and parsed as a stable
            // representation in the host document.
            string stableid = new Reference(unique).CreateLinkReference(linkIns).ConvertToStableRepresentation(doc);
            Reference linkRef = Reference.ParseFromStableRepresentation(doc, stableid);
            return linkRef;
        }

        /// <summary>
        /// Returns links of elements belonging to the body
        /// </summary>
        /// <param name="face">planarFace</param>
        /// <param name="ele">belong to a element</param>
        /// <param name="doc">project</param>
        /// <returns>reference</returns>
        public static Reference GetRef(this PlanarFace face, Element ele, Document doc)
        {
            // The stable form is split at its first ':', and the part before it is replaced by
            // ele's UniqueId. A string without ':' makes Substring throw.
            string faceStable = face.Reference.ConvertToStableRepresentation(doc);
            string stableid = ele.UniqueId + faceStable.Substring(faceStable.IndexOf(':'));
            Reference RefEle = Reference.ParseFromStableRepresentation(doc, stableid);
            return RefEle;

        }
        /// <summary>
        /// Returns the coordinate of the face
        /// </summary>
        /// <param name="face">face</param>
        /// <returns>xyz</returns>
        internal static XYZ GetOrigin(this PlanarFace face)
        {
            // Midpoint of the first edge of the first loop, not the face centroid.
            Curve curve = face.GetEdgesAsCurveLoops().First().First();
            return (curve.GetEndPoint(0) + curve.GetEndPoint(1)) / 2;
        }

        /// <summary>
        /// Returns a list of CurveLoop of all the inner boundaries of the surface
        /// </summary>
        /// <param name="face">face</param>
        /// <returns>List(CurveLoop)</returns>
        public static List<CurveLoop> GetLoops(this PlanarFace face)
        {
            List<CurveLoop> list = new List<CurveLoop>();

            // One CurveLoop per edge loop, the outer loop included; edges are appended in their
            // stored order.
            foreach (EdgeArray item in face.EdgeLoops)
            {
                CurveLoop curveLoop = new CurveLoop();

                foreach (Edge item2 in item)
                {
                    curveLoop.Append(item2.AsCurve());
                }

                list.Add(curveLoop);
            }

            return list;
        }

        /// <summary>
        /// Returns a list of All the inner boundaries of the surface
        /// </summary>
        /// <param name="face">face</param>
        /// <returns>List(Curve)</returns>
        public static List<Curve> GetAllCurves(this PlanarFace face)
        {
            // Curves of every loop, outer included, in one flat list.
            EdgeArrayArray edges = face.EdgeLoops;
            List<Curve> list = new List<Curve>();

            foreach (EdgeArray item in edges)
            {
                foreach (Edge item2 in item)
                {
                    list.Add(item2.AsCurve());
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the critical point of all the inner boundaries of the surface
        /// </summary>
        /// <param name="face">face</param>
        /// <returns>List(XYZ)</returns>
        public static List<XYZ> GetPts(this PlanarFace face)
        {
            List<XYZ> pts = new List<XYZ>();

            foreach (EdgeArray item in face.EdgeLoops)
            {
                foreach (Edge item2 in item)
                {
                    var x = item2.AsCurve().GetEndPoint(0);
                    var y = item2.AsCurve().GetEndPoint(1);
                    // Exact duplicates are skipped here; near duplicates are removed below.
                    if (!pts.Contains(x))
                        pts.Add(x);
                    if (!pts.Contains(y))
                        pts.Add(y);
                }
            }
            // A point is kept only if it is the first almost-equal match, so points within
            // tolerance collapse to the earliest.
            return pts.Where((x, i) => pts.FindIndex(z => z.IsAlmostEqualTo(x)) == i).ToList();
        }

        /// <summary>
        /// Returns the normal of the surface
        /// </summary>
        /// <param name="face">face</param>
        /// <returns>xyz</returns>
        public static XYZ GetNormal(this PlanarFace face)
        {
            // A planar face has the same normal at any UV, so the parameter point need not lie on
            // the face.
            return face.ComputeNormal(new UV(0.5, 0.5));
        }
    }
}
