/*
 * Static Revit geometry helpers for a partial-cut workflow: they pull solids out of elements, run
 * union, intersect and difference operations, filter planar faces by normal, and convert face
 * edges into points, lines or curve arrays. IsSolidIntersectComplete ties these together, using
 * the face filters on three solids to fill a HoleInfo. Several helpers map points into a face's
 * local frame from ComputeDerivatives, flatten them to that plane and map them back. The boolean
 * wrappers call ExecuteBooleanOperationModifyingOriginalSolid, so they change one of their input
 * solids in place.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using PartialCut;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace PartialCut
{
    public static class GeometryHelp
    {
        /// <summary>
        /// Builds a FaceAndEdge for the document and passes the first face of the given geometry,
        /// cast to Solid, to AddFaceStyle with pure red and the active view's id; a geometry object
        /// that is not a Solid makes the cast throw.
        /// </summary>
        public static void Test(Document doc, GeometryObject geo)
        {
            FaceAndEdge faceAndEdje = new FaceAndEdge(doc);
            var f = ((Solid)geo).Faces.get_Item(0);
            faceAndEdje.AddFaceStyle(f, new Autodesk.Revit.DB.Color(255, 0, 0), doc.ActiveView.Id);
        }
        /// <summary>
        /// Reads geometry at Fine detail, including non-visible objects, and returns the first
        /// solid that has faces and positive volume. Solids inside a GeometryInstance are taken
        /// from GetSymbolGeometry with the instance transform, so they come back in model
        /// coordinates. Returns null when nothing qualifies.
        /// </summary>
        public static Solid GetSolid(this Element ele)
        {
            Options optFf = new Options();
            optFf.ComputeReferences = true;
            optFf.DetailLevel = ViewDetailLevel.Fine;
            optFf.IncludeNonVisibleObjects = true;
            GeometryElement gEle = ele.get_Geometry(optFf);
            List<Solid> EleSolids = new List<Solid>();
            foreach (GeometryObject geoObj in gEle)
            {
                if (geoObj is Solid)
                {
                    Solid geoSolid = (Solid)geoObj;
                    if (geoSolid != null && geoSolid.Faces.Size > 0 && geoSolid.Volume > 0.0)
                    {
                        return geoSolid;
                    }
                }
                else if (geoObj is GeometryInstance)
                {
                    GeometryInstance gInstance = geoObj as GeometryInstance;
                    GeometryElement instanceGeometryElement = gInstance.GetSymbolGeometry(gInstance.Transform);
                    foreach (GeometryObject o in instanceGeometryElement)
                    {
                        if (o is Solid)
                        {
                            Solid geoSolid = (Solid)o;
                            if (geoSolid != null && geoSolid.Faces.Size > 0 && geoSolid.Volume > 0.0)
                            {
                                return geoSolid;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as GetSolid but at Medium detail, and it keeps every qualifying solid,
        /// top-level and instance ones alike, in encounter order; an element with none yields an
        /// empty list, not null.
        /// </summary>
        public static List<Solid> GetSolids(this Element ele)
        {
            Options optFf = new Options();
            optFf.ComputeReferences = true;
            optFf.DetailLevel = ViewDetailLevel.Medium;
            optFf.IncludeNonVisibleObjects = true;
            GeometryElement gEle = ele.get_Geometry(optFf);
            List<Solid> EleSolids = new List<Solid>();
            foreach (GeometryObject geoObj in gEle)
            {
                if (geoObj is Solid)
                {
                    Solid geoSolid = (Solid)geoObj;
                    if (geoSolid != null && geoSolid.Faces.Size > 0 && geoSolid.Volume > 0.0)
                    {
                        EleSolids.Add(geoSolid);
                    }
                }
                else if (geoObj is GeometryInstance)
                {
                    GeometryInstance gInstance = geoObj as GeometryInstance;
                    GeometryElement instanceGeometryElement = gInstance.GetSymbolGeometry(gInstance.Transform);
                    foreach (GeometryObject o in instanceGeometryElement)
                    {
                        if (o is Solid)
                        {
                            Solid geoSolid = (Solid)o;
                            if (geoSolid != null && geoSolid.Faces.Size > 0 && geoSolid.Volume > 0.0)
                            {
                                EleSolids.Add(geoSolid);
                            }
                        }
                    }
                }
            }
            return EleSolids;
        }

        /// <summary>
        /// Folds the list into one solid, using the first entry as the accumulator, so solidList[0]
        /// is modified in place. A union that throws is skipped and the fold goes on: for three
        /// solids where the second fails, the result is the union of the first and third. A
        /// single-item list returns that item untouched.
        /// </summary>
        public static Solid GetUnionSolid(List<Solid> solidList)
        {
            if (solidList == null || solidList.Count == 0)
            {
                return null;
            }
            Solid newSolid = null;
            for (int i = 0; i < solidList.Count; i++)
            {
                Solid solid = solidList[i];
                if (i == 0)
                {
                    newSolid = solid;
                    continue;
                }
                try
                {
                    newSolid = BooleanOperationsUtils.ExecuteBooleanOperationModifyingOriginalSolid(newSolid, solid, BooleanOperationsType.Union);
                }
                catch (Exception e)
                {
                    continue;
                }
            }
            return newSolid;
        }

        /// <summary>
        /// The argument order is swapped: the parameter solid is the one the operation modifies and
        /// returns, and the receiver solid0 is the operand. Any exception gives null.
        /// </summary>
        public static Solid GetIntersectSolid(this Solid solid0, Solid solid)
        {
            try
            {
                var solidData = BooleanOperationsUtils.ExecuteBooleanOperationModifyingOriginalSolid(solid, solid0, BooleanOperationsType.Intersect);
                return solidData;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the parameter solid minus the receiver solid0, not the other way round, and
        /// modifies that parameter in place; null on any exception.
        /// </summary>
        public static Solid GetDifferentSolid(this Solid solid0, Solid solid)
        {
            try
            {
                var solidData = BooleanOperationsUtils.ExecuteBooleanOperationModifyingOriginalSolid(solid, solid0, BooleanOperationsType.Difference);
                return solidData;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false, leaving holeInfo as the caller passed it, when beCutSolid has fewer than
        /// two faces facing exactly along direction, mainSolid has no face along either sense of
        /// it, or intersectSolid has fewer than two such faces. beCutEle is not read.
        /// </summary>
        public static bool IsSolidIntersectComplete(Element beCutEle, XYZ direction, Solid beCutSolid, Solid intersectSolid, Solid mainSolid, ref HoleInfo holeInfo)
        {
            //找与洞口方向一致的面
            var beCutSolidPlanarFaceList = GetSameDirectionPlanarFace(beCutSolid, direction);
            if (beCutSolidPlanarFaceList.Count < 2)
            {
                return false;
            }

            var mainSolidPlanarFaceList = mainSolid.GetDirectionPlanarFace(-direction);
            if (mainSolidPlanarFaceList.Count == 0)
            {
                return false;
            }
            // The largest face of mainSolid parallel to direction, in either sense, becomes the
            // HoleInfo host face.
            PlanarFace planarFaceMax = mainSolidPlanarFaceList.OrderBy(e => e.Area).LastOrDefault();


            //洞口生成面
            var intersectSolidPlanarFaceList = intersectSolid.GetDirectionPlanarFace(direction);
            if (intersectSolidPlanarFaceList.Count < 2)
            {
                return false;
            }
            // Only the first two matching faces, in the solid's face order, are used; any further
            // ones are ignored.
            var pf0 = intersectSolidPlanarFaceList[0];
            var pf1 = intersectSolidPlanarFaceList[1];

            // Every branch computes the same sizes and differs only in which origin, pf0 or pf1,
            // becomes the location point. Height is the area ratio pf1/pf0, or pf1's area when
            // pf0's area is at most 0.00001. Width is twice the origin distance and depth is that
            // distance. Angle and rotate line stay default. Example: areas 2 and 6 with origins
            // 0.5 apart give height 3, width 1.0 and depth 0.5.
            if (!VerTools.GetPlanarNormal(pf0).IsAlmostEqualTo(-VerTools.GetPlanarNormal(pf1), 0.001))
            {
                if (VerTools.GetPlanarNormal(pf0).IsAlmostEqualTo(-direction, 0.001))
                {
                    holeInfo = new HoleInfo(planarFaceMax, pf1.Origin, Math.Abs(pf0.Area) > 0.00001 ? Math.Abs(pf1.Area / pf0.Area) : Math.Abs(pf1.Area), Math.Abs(2 * pf0.Origin.DistanceTo(pf1.Origin)), Math.Abs(pf0.Origin.DistanceTo(pf1.Origin)), default, default);
                }
                else if (VerTools.GetPlanarNormal(pf1).IsAlmostEqualTo(-direction, 0.001))
                {
                    holeInfo = new HoleInfo(planarFaceMax, pf0.Origin, Math.Abs(pf0.Area) > 0.00001 ? Math.Abs(pf1.Area / pf0.Area) : Math.Abs(pf1.Area), Math.Abs(2 * pf0.Origin.DistanceTo(pf1.Origin)), Math.Abs(pf0.Origin.DistanceTo(pf1.Origin)), default, default);
                }
                else
                {
                    holeInfo = new HoleInfo(planarFaceMax, pf0.Origin, Math.Abs(pf0.Area) > 0.00001 ? Math.Abs(pf1.Area / pf0.Area) : Math.Abs(pf1.Area), Math.Abs(2 * pf0.Origin.DistanceTo(pf1.Origin)), Math.Abs(pf0.Origin.DistanceTo(pf1.Origin)), default, default);
                }
            }
            else
            {
                if (VerTools.GetPlanarNormal(pf0).IsAlmostEqualTo(-direction, 0.001))
                {
                    holeInfo = new HoleInfo(planarFaceMax, pf0.Origin, Math.Abs(pf0.Area) > 0.00001 ? Math.Abs(pf1.Area / pf0.Area) : Math.Abs(pf1.Area), Math.Abs(2 * pf0.Origin.DistanceTo(pf1.Origin)), Math.Abs(pf0.Origin.DistanceTo(pf1.Origin)), default, default);
                }
                else if (VerTools.GetPlanarNormal(pf1).IsAlmostEqualTo(-direction, 0.001))
                {
                    holeInfo = new HoleInfo(planarFaceMax, pf1.Origin, Math.Abs(pf0.Area) > 0.00001 ? Math.Abs(pf1.Area / pf0.Area) : Math.Abs(pf1.Area), Math.Abs(2 * pf0.Origin.DistanceTo(pf1.Origin)), Math.Abs(pf0.Origin.DistanceTo(pf1.Origin)), default, default);
                }
                else
                {
                    holeInfo = new HoleInfo(planarFaceMax, pf1.Origin, Math.Abs(pf0.Area) > 0.00001 ? Math.Abs(pf1.Area / pf0.Area) : Math.Abs(pf1.Area), Math.Abs(2 * pf0.Origin.DistanceTo(pf1.Origin)), Math.Abs(pf0.Origin.DistanceTo(pf1.Origin)), default, default);
                }
            }
            return true;
        }

        /// <summary>
        /// Collects tessellated points from every edge. Edges that share a vertex each contribute
        /// it, so the list holds repeats.
        /// </summary>
        public static List<XYZ> GetSolidPoint(this Solid solid)
        {
            List<XYZ> XyzList = new List<XYZ>();
            foreach (Edge edge in solid.Edges)
            {
                XyzList.AddRange(edge.Tessellate());
            }
            return XyzList;
        }

        /// <summary>
        /// Largest planar face by area; null when the solid has no planar faces.
        /// </summary>
        public static PlanarFace GetMaxPlanarFace(this Solid solid)
        {
            List<PlanarFace> retList = new List<PlanarFace>();
            foreach (Face face in solid.Faces)
            {
                if (face is PlanarFace)
                {
                    var planarFace = (PlanarFace)face;
                    retList.Add(planarFace);
                }
            }
            return retList.OrderBy(e => e.Area).LastOrDefault();
        }

        public static List<PlanarFace> GetAllPlanarFace(this Solid solid)
        {
            List<PlanarFace> retList = new List<PlanarFace>();
            foreach (Face face in solid.Faces)
            {
                if (face is PlanarFace)
                {
                    var planarFace = (PlanarFace)face;
                    retList.Add(planarFace);
                }
            }
            return retList;
        }

        /// <summary>
        /// Matches faces whose normal is within 0.001 of direction or its opposite. FaceNormal is
        /// unit length, so direction must be normalized to match anything.
        /// </summary>
        public static List<PlanarFace> GetDirectionPlanarFace(this Solid solid, XYZ direction)
        {
            List<PlanarFace> retList = new List<PlanarFace>();
            foreach (Face face in solid.Faces)
            {
                if (face is PlanarFace planarFace)
                {
                    if (planarFace.FaceNormal.IsAlmostEqualTo(direction, 0.001) || planarFace.FaceNormal.IsAlmostEqualTo(-direction, 0.001))
                    {
                        retList.Add(planarFace);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Unlike GetDirectionPlanarFace, only faces facing the same way as direction are kept;
        /// opposite faces are excluded.
        /// </summary>
        public static List<PlanarFace> GetSameDirectionPlanarFace(Solid solid, XYZ direction)
        {
            List<PlanarFace> retList = new List<PlanarFace>();
            foreach (Face face in solid.Faces)
            {
                if (face is PlanarFace planarFace)
                {
                    if (planarFace.FaceNormal.IsAlmostEqualTo(direction, 0.001))
                    {
                        retList.Add(planarFace);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Largest-area face among those facing exactly along direction; null when none match.
        /// </summary>
        public static PlanarFace GetDirectionPlanarFaceMax(Solid solid, XYZ direction)
        {
            List<PlanarFace> retList = new List<PlanarFace>();
            foreach (Face face in solid.Faces)
            {
                if (face is PlanarFace planarFace)
                {
                    if (planarFace.FaceNormal.IsAlmostEqualTo(direction, 0.001))
                    {
                        retList.Add(planarFace);
                    }
                }
            }
            return retList?.OrderBy(e => e.Area).LastOrDefault();
        }

        /// <summary>
        /// Keeps faces whose normal equals direction or the vector returned by
        /// direction.GetAnyVerticalXYZ(); faces facing the opposite way to either vector are not
        /// kept.
        /// </summary>
        public static List<PlanarFace> GetParallelPlanarFace(this Solid solid, XYZ direction)
        {
            List<PlanarFace> retList = new List<PlanarFace>();
            foreach (Face face in solid.Faces)
            {
                if (face is PlanarFace planarFace)
                {
                    if (planarFace.FaceNormal.IsAlmostEqualTo(direction, 0.001) || planarFace.FaceNormal.IsAlmostEqualTo(direction.GetAnyVerticalXYZ(), 0.001))
                    {
                        retList.Add(planarFace);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Same-sense filter like GetSameDirectionPlanarFace, but it tests the normal from
        /// VerTools.GetPlanarNormal rather than FaceNormal.
        /// </summary>
        public static List<PlanarFace> GetPlanarFaceList(this Solid solid, XYZ direction)
        {
            List<PlanarFace> retList = new List<PlanarFace>();
            foreach (Face face in solid.Faces)
            {
                if (face is PlanarFace)
                {
                    var planarFace = (PlanarFace)face;
                    if (VerTools.GetPlanarNormal(planarFace).IsAlmostEqualTo(direction, 0.001))
                    {
                        retList.Add(planarFace);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Returns one CurveArray per edge loop, in loop order. Each edge's curve is cast to Line,
        /// so non-line edges become null, and exceptions from Append are swallowed, so a loop can
        /// come back with fewer curves than it has edges.
        /// </summary>
        public static List<CurveArray> GetCurveArrayFromFace(PlanarFace planarFace)
        {
            List<CurveArray> CurveArrays = new List<CurveArray>();
            foreach (Autodesk.Revit.DB.EdgeArray edgeArray in planarFace.EdgeLoops)
            {
                CurveArray curveArray = new CurveArray();
                foreach (Edge edge in edgeArray)
                {
                    try
                    {
                        curveArray.Append(edge.AsCurve() as Line);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                CurveArrays.Add(curveArray);
            }
            return CurveArrays;
        }

        /// <summary>
        /// Turns every edge into straight chords between consecutive tessellated points, flattened
        /// into one list across all loops; an arc tessellated into 5 points yields 4 lines.
        /// Segments that Line.CreateBound rejects, such as ones too short, are dropped silently.
        /// </summary>
        public static List<Line> GetCurveFromFace(PlanarFace planarFace)
        {
            List<Line> Curves = new List<Line>();
            foreach (Autodesk.Revit.DB.EdgeArray edgeArray in planarFace.EdgeLoops)
            {
                foreach (Edge edge in edgeArray)
                {
                    var points = edge.Tessellate().ToList();
                    for (int i = 0; i < points.Count; i++)
                    {
                        if (i == 0)
                        {
                            continue;
                        }
                        try
                        {
                            Curves.Add(Line.CreateBound(points[i - 1], points[i]));
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            return Curves;
        }

        public static XYZ PointProjectFace(this XYZ xyz, PlanarFace planarFace)
        {
            // ComputeDerivatives at UV(0,0) gives the face's local frame with the normal as
            // BasisZ. Its inverse maps world points into that frame, and null here makes the
            // method return null.
            Transform transform = planarFace.ComputeDerivatives(new UV(0, 0))?.Inverse;
            if (transform == null)
            {
                return null;
            }
            var pro = transform.OfPoint(xyz);
            // Zeroing local Z drops the point onto the face plane. Mapping back and calling
            // Project then gives the nearest point on the face itself.
            return planarFace.Project(transform.Inverse.OfPoint(new XYZ(pro.X, pro.Y, 0))).XYZPoint;
        }

        /// <summary>
        /// xyzList must be non-empty, because LINQ Max and Min throw on an empty sequence. When the
        /// face frame cannot be computed, the method returns with theMinXYZ and theMaxXYZ
        /// untouched.
        /// </summary>
        public static void GetMaxMinPointOnFace(List<XYZ> xyzList, PlanarFace planarFace, ref XYZ theMinXYZ, ref XYZ theMaxXYZ)
        {
            Transform transform = planarFace.ComputeDerivatives(new UV(0, 0))?.Inverse;
            if (transform == null)
            {
                return;
            }
            List<XYZ> retList = new List<XYZ>();
            foreach (var item in xyzList)
            {
                retList.Add(transform.OfPoint(item));
            }
            // These are the opposite corners of the points' bounding rectangle in face-local X and
            // Y, not points taken from the list.
            XYZ xyzMax = new XYZ(retList.Max(e => e.X), retList.Max(e => e.Y), retList.Max(e => e.Z));
            XYZ xyzMin = new XYZ(retList.Min(e => e.X), retList.Min(e => e.Y), retList.Min(e => e.Z));
            xyzMax = new XYZ(xyzMax.X, xyzMax.Y, 0);
            xyzMin = new XYZ(xyzMin.X, xyzMin.Y, 0);
            theMinXYZ = planarFace.Project(transform.Inverse.OfPoint(new XYZ(xyzMin.X, xyzMin.Y, 0))).XYZPoint;
            theMaxXYZ = planarFace.Project(transform.Inverse.OfPoint(new XYZ(xyzMax.X, xyzMax.Y, 0))).XYZPoint;
            // Swaps the results so that theMinXYZ is always the one closer to the face origin,
            // whatever the local axes produced.
            if (theMinXYZ.DistanceTo(planarFace.Origin) > theMaxXYZ.DistanceTo(planarFace.Origin))
            {
                var t = theMinXYZ;
                theMinXYZ = theMaxXYZ;
                theMaxXYZ = t;
            }
        }

        /// <summary>
        /// Uses the tessellated points of all edge loops and returns the local bounding-rectangle
        /// corners mapped back to the face plane. Unlike GetMaxMinPointOnFace, it neither projects
        /// nor swaps, and it does not check the frame for null.
        /// </summary>
        public static void GetPfMaxMin(PlanarFace pf, ref XYZ minXYZ, ref XYZ maxXYZ)
        {
            List<XYZ> pointList = new List<XYZ>();
            Transform pfTransform = pf.ComputeDerivatives(new UV(0, 0)).Inverse;
            foreach (EdgeArray edgeArray in pf.EdgeLoops)
            {
                foreach (Edge edge in edgeArray)
                {
                    pointList.AddRange(edge.Tessellate());
                }
            }
            GetMaxMinPointByTransform(pointList, pfTransform, ref minXYZ, ref maxXYZ);
        }

        /// <summary>
        /// The transform maps points into a local frame and the results are mapped back with its
        /// inverse, flattened to local Z = 0. Local points (0,0), (4,0) and (4,2) give a min of
        /// (0,0) and a max of (4,2) before the mapping back. The list must be non-empty.
        /// </summary>
        public static void GetMaxMinPointByTransform(List<XYZ> xyzList, Transform transform, ref XYZ theMinXYZ, ref XYZ theMaxXYZ)
        {
            List<XYZ> retList = new List<XYZ>();
            foreach (var item in xyzList)
            {
                retList.Add(transform.OfPoint(item));
            }
            XYZ xyzMax = new XYZ(retList.Max(e => e.X), retList.Max(e => e.Y), retList.Max(e => e.Z));
            XYZ xyzMin = new XYZ(retList.Min(e => e.X), retList.Min(e => e.Y), retList.Min(e => e.Z));
            xyzMax = new XYZ(xyzMax.X, xyzMax.Y, 0);
            xyzMin = new XYZ(xyzMin.X, xyzMin.Y, 0);
            theMinXYZ = transform.Inverse.OfPoint(new XYZ(xyzMin.X, xyzMin.Y, 0));
            theMaxXYZ = transform.Inverse.OfPoint(new XYZ(xyzMax.X, xyzMax.Y, 0));
        }

        /// <summary>
        /// Returns null for parallel or antiparallel lines. Otherwise line0 is made unbounded but
        /// line1 stays bounded, so the point is found only when it lies within line1's extent, and
        /// just the first result is returned.
        /// </summary>
        public static XYZ GetIntersectPoint(this Line line0, Line line1)
        {
            if (!line0.Direction.Normalize().IsAlmostEqualTo(line1.Direction.Normalize(), 0.001) && !line0.Direction.Normalize().IsAlmostEqualTo(-line1.Direction.Normalize(), 0.001))
            {
                var unbound0 = Line.CreateUnbound(line0.Origin, line0.Direction);
                var intersectionResult = unbound0.Intersect(line1, out IntersectionResultArray resultArray);
                if (intersectionResult == SetComparisonResult.Overlap && resultArray != null && resultArray.Size > 0)
                {
                    return resultArray.get_Item(0).XYZPoint;
                }
                return null;
            }
            return null;
        }
    }
}
