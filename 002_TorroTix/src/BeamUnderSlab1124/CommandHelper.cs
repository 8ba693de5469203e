/*
 * Moves structural beams so they sit against floor faces in a Revit document, splitting them at
 * given points first. HandleMaltiPts, called directly or through BreakBeamAtPtAndAttach, splits a
 * beam with CutBeam. For each piece it then finds a matching floor face with GetBanViaDir and
 * passes the projected points and the upward face normal to moveToSlabBottom. That method rewrites
 * the start and end elevation offsets and joins the beam to the floors it touches. GetBeamCurve
 * supplies the beam line raised by its Z offset, and every face search works over the caller's map
 * from floor faces to floor element ids. Methods that change the model must run inside an open
 * Revit transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using GalaSoft.MvvmLight.Command;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace BeamUnderSlab1124
{
    /// <summary>
    /// Has no fields, so calls share no state; the only required order is the one HandleMaltiPts
    /// follows: cut, then find a face for each piece, then move it.
    /// </summary>
    internal class CommandHelper
    {
        /// <summary>
        /// Derives a polygon's plane from its first three vertices. normal is built from the cross
        /// product of the two edges leaving polygon[0], dist is the plane's distance from the
        /// origin, and area is the polygon's area. Returns false with zeros when those vertices are
        /// within 1/60 ft of each other, are collinear, or a later vertex fails the winding test.
        /// Fewer than three vertices throws on the indexing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetPolygonPlane(List<XYZ> polygon, out XYZ normal, out double dist, out double area)
        {
            // Only polygon[0..2] fix the normal; later vertices enter just the area sum and the
            // winding test.
            XYZ pt1 = polygon[0];
            XYZ pt2 = polygon[1];
            XYZ pt3 = polygon[2];
            normal = new XYZ();

            // Any two seed vertices closer than 1/60 ft (about 5 mm) are rejected before a normal
            // is formed.
            if (pt1.DistanceTo(pt2) < 1 / 60.0 || pt2.DistanceTo(pt3) < 1 / 60.0 || pt1.DistanceTo(pt3) < 1 / 60.0)
            {
                dist = 0;
                area = 0;
                return false;
            }

            normal = (pt2 - pt1).CrossProduct(pt3 - pt1);
            // The cross product's length is twice the area of triangle pt1-pt2-pt3; below 1E-20
            // the three points are treated as collinear.
            double M_NORMALLEN = normal.GetLength();
            if (M_NORMALLEN < 1E-20)
            {
                dist = 0;
                area = 0;
                return false;
            }

            // A triangle takes the shortcut below and never reaches the winding test.
            long nvtx = polygon.Count;
            if (nvtx == 3)
            {
                // Signed offset is normal·pt1 divided by |normal|; for (0,0,5),(1,0,5),(0,1,5) the
                // normal is (0,0,1), so dist is 5 and area is 0.5.
                double signedDist = normal.DotProduct(pt1) / M_NORMALLEN;
                dist = Math.Abs(signedDist);
                normal = normal.Normalize();
                area = 0.5 * M_NORMALLEN;
                return true;
            }

            XYZ vsum = new XYZ(0, 0, 0);
            // Sums vi × vi+1 around the closed polygon, wrapping the last vertex back to the
            // first; the sum's length is twice the area. For the unit square
            // (0,0,0),(1,0,0),(1,1,0),(0,1,0) it is (0,0,2).
            for (int i = 0; i < nvtx; ++i)
            {
                XYZ v0 = polygon[(int)(i % nvtx)];
                XYZ v1 = polygon[(int)((i + 1) % nvtx)];
                vsum += v0.CrossProduct(v1);
            }

            //check for winding direction
            for (int i = 0; i < nvtx; ++i)
            {
                // Vertices matching a seed point are skipped; the rest are checked in order until
                // one rejects the polygon or flips the normal.
                XYZ v0 = polygon[i];
                if (v0.IsAlmostEqualTo(pt1)
                || v0.IsAlmostEqualTo(pt2)
                || v0.IsAlmostEqualTo(pt3)) continue;
                XYZ d0 = v0 - pt1;
                double tmpd = normal.AngleOnPlaneTo(d0, normal);

                if (Util.IsZero(tmpd) || tmpd < 0)
                {
                    dist = 0;
                    area = 0;
                    return false;
                }
                // An angle within 1/1800 rad of π reverses both normal and vsum, and scanning
                // stops at the first such flip.
                if (tmpd >= Math.PI - 1 / 1800.0)
                {
                    normal = -normal;
                    vsum = -vsum;
                    break;
                }
            }

            // Same offset formula as the triangle case; the absolute value makes a reversed normal
            // irrelevant to dist.
            double signedDist2 = normal.DotProduct(pt1) / M_NORMALLEN;
            dist = Math.Abs(signedDist2);
            normal = normal.Normalize();

            // Projecting vsum on the unit normal gives the area: 0.5 × (0,0,1)·(0,0,2) = 1 for the
            // unit square when the normal was not reversed.
            area = 0.5 * normal.DotProduct(vsum);

            return true;
        }

        /// <summary>
        /// Returns the single largest planar face, in symbol coordinates, whose normal Z lies
        /// within 1e-4 of i, and sets tf to the instance transform that maps it into the model.
        /// Only the first geometry object of the first GeometryInstance with non-empty symbol
        /// geometry is examined. A non-Solid there, or no instance at all, gives null and an
        /// identity transform. A Solid with no qualifying face gives an empty list, not null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<Face> GetTopBottomFace(Element elem, int i, out Transform tf)
        {
            Options options = new Options();
            var geoElem = elem.get_Geometry(options);
            foreach (var item in geoElem)
            {
                GeometryInstance gi = item as GeometryInstance;
                if (gi == null) continue;
                GeometryElement ge = gi.GetSymbolGeometry();
                foreach (GeometryObject o in ge)
                {
                    if (o is Solid s)
                    {
                        FaceArray fa = s.Faces;
                        tf = gi.Transform;
                        List<Face> list = new List<Face>();
                        foreach (Face f in fa)
                        {
                            PlanarFace pf = f as PlanarFace;
                            if (pf == null || pf.SurfaceArea < 0.01) continue;
                            var norm = pf.FaceNormal;
                            // With i = 1, cos(tilt) must exceed 0.9999, so only faces tilted less
                            // than about 0.8° pass; faces under 0.01 sq ft never qualify.
                            if (!(Util.IsEqual(norm.Z, i))) continue;
                            list.Add(f);
                        }
                        // 当顶面和底面同时满足要求时，用较面积大的一面反应有意义。
                        list = list.OrderByDescending(x => (x).Area)
                            .Take(1).ToList();
                        return list;

                    }
                    else
                    {
                        // The first object decides; a non-Solid here ends the search instead of
                        // trying the objects after it.
                        tf = Transform.CreateTranslation(new XYZ(0, 0, 0));
                        return null;
                    }
                }
            }
            tf = Transform.CreateTranslation(new XYZ(0, 0, 0));
            return null;
        }

        /// <summary>
        /// Moves each beam end onto the plane through listXYZ[0] with normal faceDir. It adds the
        /// plane-height gap at each end's plan position to the start and end elevation parameters,
        /// then joins the beam with nearby floors. Does nothing for a missing beam, empty points, a
        /// curve other than Line or Arc, missing or read-only elevation parameters, or a plane with
        /// a horizontal normal. End heights are read from GetBeamCurve, so they already include the
        /// Z offset.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void moveToSlabBottom(ElementId eid, List<XYZ> listXYZ, Document doc, XYZ faceDir, int alignWay)
        {
            FamilyInstance beam = doc.GetElement(eid) as FamilyInstance;
            if (beam == null || listXYZ == null || listXYZ.Count == 0) return;
            Curve c = CommandHelper.GetBeamCurve(beam);
            if (c is Line || c is Arc)
            {
                // dir is the chord direction, so for an arc it runs start to end rather than along
                // the tangent.
                XYZ dir = (c.GetEndPoint(1) - c.GetEndPoint(0)).Normalize();
                Parameter startOffsetPara = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION);
                Parameter endOffsetPara = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION);
                if (startOffsetPara == null || endOffsetPara == null || startOffsetPara.IsReadOnly || endOffsetPara.IsReadOnly)
                    return;

                // A chord within 1e-4 of vertical gives no plan direction, so the reversed face
                // normal stands in for it.
                bool isVertical = Util.IsZero(1 - Math.Abs(dir.Z));
                if (isVertical)
                    dir = -faceDir;
                double offset = 0;
                // With alignWay 1 both ends get an extra cos(angle between dir and face normal) ×
                // 0.00375 ft; for a vertical beam dir is −faceDir, so the extra is −0.00375 ft.
                if (alignWay == 1)
                    offset = (dir.DotProduct(faceDir.Normalize())) * 0.01 * 0.75 * 0.5;

                // 楼板底面所在平面
                XYZ normal = faceDir.Normalize();
                // The plane is solved for Z below by dividing by normal.Z.
                if (Util.IsZero(normal.Z)) return;
                XYZ facePt = listXYZ[0];
                XYZ end0 = c.GetEndPoint(0);
                XYZ end1 = c.GetEndPoint(1);
                // Height of the plane at the end's X and Y, from n·(p − facePt) = 0. With normal
                // (0.6,0,0.8), facePt (0,0,10) and end0 (2,0,9), faceZ0 = 10 − 1.2/0.8 = 8.5, so
                // delta0 = −0.5 lowers that end half a foot.
                double faceZ0 = facePt.Z - (normal.X * (end0.X - facePt.X) + normal.Y * (end0.Y - facePt.Y)) / normal.Z;
                double faceZ1 = facePt.Z - (normal.X * (end1.X - facePt.X) + normal.Y * (end1.Y - facePt.Y)) / normal.Z;
                double delta0 = faceZ0 - end0.Z;
                double delta1 = faceZ1 - end1.Z;
                if (isVertical)
                {
                    // 竖向构件整体平移，以上端为准
                    double topDelta = end0.Z > end1.Z ? delta0 : delta1;
                    delta0 = topDelta;
                    delta1 = topDelta;
                }

                // The elevation offsets are relative, so adding the measured gaps to their current
                // values puts the ends on the plane.
                startOffsetPara.Set(startOffsetPara.AsDouble() + delta0 + offset);
                endOffsetPara.Set(endOffsetPara.AsDouble() + delta1 + offset);
                CommandHelper.JoinBeamAndFloor(beam);
            }
        }

        /// <summary>
        /// Joins the beam's geometry with every Floor whose bounding box meets the beam's model
        /// bounding box and is not already joined to it. Returns quietly when the beam has no
        /// bounding box or no floor is found. An exception from any join ends the loop, leaving
        /// earlier joins in place and later floors unjoined.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void JoinBeamAndFloor(Element beam)
        {
            Document doc = beam.Document;
            BoundingBoxXYZ bb = beam.get_BoundingBox(null);
            if (bb == null) return;
            FilteredElementCollector fec = new FilteredElementCollector(beam.Document);
            // The filter compares boxes only, so a floor whose box overlaps but whose solid does
            // not touch the beam is still passed to JoinGeometry.
            BoundingBoxIntersectsFilter bfilter = new BoundingBoxIntersectsFilter(new Outline(bb.Min, bb.Max));

            List<Element> floorList = fec.OfCategory(BuiltInCategory.OST_Floors)
            .OfClass(typeof(Floor))
            .WherePasses(bfilter)
             .ToList();
            if (floorList.Count == 0) return;

            try
            {
                foreach (var floor in floorList)
                {
                    if(!floor.IsValidObject) continue;

                    if (!JoinGeometryUtils.AreElementsJoined(doc, floor, beam))
                        JoinGeometryUtils.JoinGeometry(doc, floor, beam);
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Returns the beam's start, midpoint and end projected onto the plane of the first face in
        /// dicFloorFace, in enumeration order, that passes the tests below, and replaces faceDir
        /// with that face's normal turned to positive Z. style 0 accepts only vertical beams, and
        /// only faces whose normal is parallel to the incoming faceDir about the beam direction.
        /// style 1 accepts only non-vertical beams. Returns null when nothing matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<XYZ> GetBanViaDir(ElementId key, Dictionary<Face, ElementId> dicFloorFace, Document doc, int style, ref XYZ faceDir)
        {
            List<XYZ> listXYZ = new List<XYZ>();
            Element beam = doc.GetElement(key);
            Curve curve = GetBeamCurve(beam);
            // A beam without a curve location, or with an offset curve that is neither line nor
            // arc, gives null before any face is tried.
            if (curve == null) return null;
            XYZ dir2D = (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
            bool isVertical = Util.IsEqual(dir2D.Z, -1) || Util.IsEqual(dir2D.Z, 1);

            // 【5】循环每个Dict
            foreach (var face in dicFloorFace.Keys)
            {
                PlanarFace pf = face as PlanarFace;
                if (pf == null) continue;
                XYZ norFC = pf.FaceNormal;
                // Faces whose normal has no Z component (standing vertical) are never used.
                if (Util.IsZero(norFC.Z)) continue;

                // 梁中点的投影须落在楼板面内（不在洞口中）
                XYZ midPt = XyzProjectPF(curve.Evaluate(0.5, true), pf);
                // Only a non-null result closer than 1e-4 counts; the endpoints are not tested, so
                // a beam may overhang the face.
                IntersectionResult midIr = pf.Project(midPt);
                if (midIr == null || !Util.IsZero(midIr.Distance)) continue;

                List<XYZ> tmpList = new List<XYZ>();
                tmpList.Add(XyzProjectPF(curve.GetEndPoint(0), pf));
                tmpList.Add(midPt);
                tmpList.Add(XyzProjectPF(curve.GetEndPoint(1), pf));

                if (isVertical && style == 0)
                {
                    // The angle from the face normal to faceDir, seen in the plane perpendicular
                    // to the beam, must be within 1e-4 rad of 0 or π.
                    if (Util.IsEqual(norFC.AngleOnPlaneTo(faceDir, dir2D), 0) ||
                        Util.IsEqual(norFC.AngleOnPlaneTo(faceDir, dir2D), Math.PI))
                    {
                        // faceDir always leaves with positive Z, which fixes the sign of
                        // moveToSlabBottom's alignWay 1 shift.
                        if (norFC.Z > 0)
                            faceDir = norFC;
                        else
                            faceDir = -norFC;
                        listXYZ.AddRange(tmpList);
                        return tmpList;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (!isVertical && style == 1)
                {
                    if (norFC.Z > 0)
                        faceDir = norFC;
                    else
                        faceDir = -norFC;
                    listXYZ.AddRange(tmpList);
                    return tmpList;
                }
                else
                {
                    // Vertical beams with style 1 and non-vertical beams with style 0 never match,
                    // so they always end with null.
                    continue;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a FamilyInstance's location curve, raised by its Z_OFFSET_VALUE parameter when
        /// that is not within 1e-4 of zero; the element itself is unchanged. A line from (0,0,10)
        /// to (5,0,10) with offset −0.5 comes back as (0,0,9.5)–(5,0,9.5). A non-FamilyInstance, a
        /// non-curve location, or an offset curve other than a line or arc gives null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Curve GetBeamCurve(Element fain)
        {
            if (fain is FamilyInstance beam)
            {
                if (fain.Location is LocationCurve lc)
                {
                    // 梁顶相对定位线的竖向偏移
                    Parameter zOffsetPara = beam.get_Parameter(BuiltInParameter.Z_OFFSET_VALUE);
                    double dif = zOffsetPara != null ? zOffsetPara.AsDouble() : 0;
                    if (Util.IsZero(dif))
                        return lc.Curve;
                    else
                    {

                        if (lc.Curve is Line beamLine)
                        {
                            XYZ ept0 = new XYZ(beamLine.GetEndPoint(0).X,
                                beamLine.GetEndPoint(0).Y,
                                beamLine.GetEndPoint(0).Z + dif);
                            XYZ ept1 = new XYZ(beamLine.GetEndPoint(1).X,
                                beamLine.GetEndPoint(1).Y,
                                beamLine.GetEndPoint(1).Z + dif);
                            Line ll = Line.CreateBound(ept0, ept1);
                            return ll;
                        }
                        else if (lc.Curve is Arc beamArc)
                        {
                            XYZ ept0 = new XYZ(beamArc.GetEndPoint(0).X,
                                beamArc.GetEndPoint(0).Y,
                                beamArc.GetEndPoint(0).Z + dif);
                            XYZ ept01 = new XYZ(beamArc.GetEndPoint(1).X,
                                beamArc.GetEndPoint(1).Y,
                                beamArc.GetEndPoint(1).Z + dif);
                            // The arc is rebuilt through its shifted ends and its shifted
                            // midpoint, so radius and plan shape stay the same and only the height
                            // changes.
                            XYZ midPt = beamArc.Evaluate(0.5, true);
                            XYZ ept2 = new XYZ(midPt.X,
                                midPt.Y,
                                midPt.Z + dif);
                            return Arc.Create(ept0, ept01, ept2);

                        }

                    }

                }
                else
                {
                    return null;
                }
            }
            else
                return null;

            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XYZ GetPointProjectFace(XYZ point, PlanarFace pf)
        {
            XYZ temp1 = point - pf.FaceNormal * point.DotProduct(pf.FaceNormal);
            XYZ temp2 = (point - temp1);
            XYZ temp4 = temp2 + pf.Origin;
            return temp4;


        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XYZ GetPointVerticalFace(XYZ point, PlanarFace pf)
        {
            IntersectionResult result = pf.Project(point);
            if (result == null) return null;
            XYZ pV = result.XYZPoint;
            XYZ temp3 = point.Normalize().CrossProduct(pV.Normalize()).Normalize();

            double dig = Math.Acos(pV.Normalize().DotProduct(point.Normalize()));

            double bi = pV.GetLength() / point.GetLength();
            double digR = Math.Tan(dig) * bi;
            XYZ newpV = pV + temp3 * digR;
            return newpV;
        }

        /// <summary>
        /// Single-point form of HandleMaltiPts: returns without change unless key is a
        /// FamilyInstance with a curve location and pt is given, then goes through the multi-point
        /// path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BreakBeamAtPtAndAttach(
            ElementId key, XYZ pt,
            Dictionary<Face, ElementId> dicFloorFace,
            Document doc, int style)
        {
            FamilyInstance beam = doc.GetElement(key) as FamilyInstance;
            LocationCurve lc = null;
            if (beam != null && beam.Location is LocationCurve lct)
                lc = lct;
            if (lc == null || pt == null) return;

            // 在给定点打断梁，并将各段贴到板底
            HandleMaltiPts(new KeyValuePair<ElementId, List<XYZ>>(key, new List<XYZ> { pt }), dicFloorFace, doc, style);
        }

        /// <summary>
        /// Splits beam item.Key at the points in item.Value and moves each resulting piece onto a
        /// floor face found by GetBanViaDir. style is passed both as the face-selection mode and as
        /// moveToSlabBottom's alignWay. When CutBeam returns nothing, or only the original id, no
        /// piece is moved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void HandleMaltiPts(
            KeyValuePair<ElementId, List<XYZ>> item,
            Dictionary<Face, ElementId> dicFloorFace,
            Document doc, int style)
        {
            Element beam = doc.GetElement(item.Key);
            LocationCurve lc = null;
            if (beam != null && beam.Location is LocationCurve lct)
                lc = lct;
            if (lc == null) return;
            Curve beamCurve = lc.Curve;
            // dir starts as the direction of the location curve without offset and seeds the
            // faceDir tested for every piece.
            XYZ dir = (beamCurve.GetEndPoint(1) - beamCurve.GetEndPoint(0)).Normalize();

            List<ElementId> bIds = CutBeam(beam, item.Value);
            // Runs on the original id after cutting, when it holds only the first segment; its
            // result is dropped, and it matters only by replacing dir with the upward normal of
            // any face it matches.
            GetBanViaDir(item.Key, dicFloorFace, doc, style, ref dir);
            if (bIds != null && bIds.Count != 0 && !(bIds.Count == 1 && bIds[0] == item.Key))
            {
                foreach (ElementId id in bIds)
                {
                    // Each piece gets its own copy of dir, because GetBanViaDir overwrites faceDir
                    // through ref.
                    XYZ faceDir = dir;
                    List<XYZ> listXYZ = GetBanViaDir(id, dicFloorFace, doc, style, ref faceDir);
                    if (listXYZ != null && listXYZ.Count > 0)
                        moveToSlabBottom(id, listXYZ, doc, faceDir, style);
                }
            }
        }

        /// <summary>
        /// Splits beam at the given points by copying the last piece in place and dividing its
        /// curve at the point's projection. The earlier part stays on the existing element and the
        /// later part goes to the copy. For a beam from 0 to 10 along X with points 7 and 3, the
        /// original ends as 0–3, a first copy as 3–7 and a second as 7–10. A null list gives an
        /// empty result; an empty list, or all points skipped, gives only the original id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<ElementId> CutBeam(Element beam, List<XYZ> listPts)
        {
            List<ElementId> elementIds = new List<ElementId>();
            Document doc = beam.Document;
            Curve c = (beam.Location as LocationCurve)?.Curve;
            if (c == null || listPts == null) return elementIds;
            // The application's short-curve tolerance, in feet, is the shortest piece allowed on
            // either side of a split.
            double minLength = doc.Application.ShortCurveTolerance;

            // 按到梁起点的距离排序打断点
            XYZ pt0 = c.GetEndPoint(0);
            // On a straight beam each point is projected only onto the last, farthest piece, so an
            // earlier point handled later would land on that piece's start and be skipped; sorting
            // prevents this.
            List<XYZ> sortedPts = listPts.Where(x => x != null).OrderBy(ele => ele.DistanceTo(pt0)).ToList();

            elementIds.Add(beam.Id);
            Element lastBeam = beam;
            foreach (XYZ breakpt in sortedPts)
            {
                LocationCurve lastLc = lastBeam.Location as LocationCurve;
                Curve lastCurve = lastLc.Curve;
                IntersectionResult ir = lastCurve.Project(breakpt);
                // A projection within the short-curve tolerance of either end of the current piece
                // is skipped, since splitting there would leave a piece shorter than that
                // tolerance.
                if (ir == null
                    || ir.XYZPoint.DistanceTo(lastCurve.GetEndPoint(0)) <= minLength
                    || ir.XYZPoint.DistanceTo(lastCurve.GetEndPoint(1)) <= minLength)
                    continue;

                // Copying with a zero offset keeps the beam's type and parameters; only the copy's
                // curve is replaced below.
                ElementId ele = ElementTransformUtils.CopyElement(doc, lastBeam.Id, XYZ.Zero).First();
                Element newBeam = doc.GetElement(ele);
                if (newBeam == null) continue;

                // Both halves are clones of one curve bounded at the same parameter, so they meet
                // exactly at the break point.
                Curve firstPart = lastCurve.Clone();
                firstPart.MakeBound(lastCurve.GetEndParameter(0), ir.Parameter);
                Curve secondPart = lastCurve.Clone();
                secondPart.MakeBound(ir.Parameter, lastCurve.GetEndParameter(1));

                // The existing element keeps the start part, so it stays first in the returned
                // list with its original id.
                lastLc.Curve = firstPart;
                (newBeam.Location as LocationCurve).Curve = secondPart;
                elementIds.Add(ele);
                lastBeam = newBeam;
            }
            return elementIds;
        }

        /// <summary>
        /// Builds a replacement arc from the beam arc's ends and center. It intersects a 5000 ft
        /// line running from the start along the chord with a matching line from the end, and
        /// intersects the first line with the arc. The hits are moved to the center's Z, and null
        /// comes back when either first hit is missing. A flat arc is handled first; otherwise one
        /// of four branches, chosen by which hits PtFarEnough finds near the ends and center,
        /// builds the arc, and null comes back when none applies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Arc GetArc(Document doc, Arc beamCurve2D)
        {
            try
            {

                List<XYZ> xyzs = new List<XYZ>() { beamCurve2D.GetEndPoint(0), beamCurve2D.Center, beamCurve2D.GetEndPoint(1) };
                // sss1 is true when start, center and end all lie within 1e-4 of the center's Z.
                bool sss1 = xyzs.All(x => Util.IsZero(x.Z - beamCurve2D.Center.Z));
                Line line1 = Line.CreateBound(beamCurve2D.GetEndPoint(0), beamCurve2D.GetEndPoint(0) + 5000 * (beamCurve2D.GetEndPoint(1) - beamCurve2D.GetEndPoint(0)).Normalize());
                Line line2 = Line.CreateBound(beamCurve2D.GetEndPoint(1), beamCurve2D.GetEndPoint(1) - 5000 * (beamCurve2D.GetEndPoint(1) - beamCurve2D.GetEndPoint(0)).Normalize());
                IntersectionResultArray ir1 = null;
                SetComparisonResult sr1 = line1.Intersect(line2, out ir1);
                IntersectionResultArray ir2 = null;
                SetComparisonResult sr2 = line1.Intersect(beamCurve2D, out ir2);
                XYZ ir0 = null;
                XYZ ir00 = null;
                XYZ ir02 = null;
                if (sr1 == SetComparisonResult.Overlap)
                {
                    var t1 = ir1.ForwardIterator();
                    ir0 = t1.MoveNext() ? (t1.Current as IntersectionResult).XYZPoint : null;


                }
                if (sr2 == SetComparisonResult.Overlap)
                {
                    var t1 = ir2.ForwardIterator();
                    ir00 = t1.MoveNext() ? (t1.Current as IntersectionResult).XYZPoint : null;
                    ir02 = t1.MoveNext() ? (t1.Current as IntersectionResult).XYZPoint : null;
                }
                // Without a hit on both the chord lines and the arc there is nothing to build
                // from.
                if (ir0 == null || ir00 == null) return null;
                ir0 = new XYZ(ir0.X, ir0.Y, beamCurve2D.Center.Z);
                ir00 = new XYZ(ir00.X, ir00.Y, beamCurve2D.Center.Z);
                ir02 = ir02 == null ? null : new XYZ(ir02.X, ir02.Y, beamCurve2D.Center.Z);
                if (sss1)
                {

                    Arc arcNew = Arc.Create(beamCurve2D.GetEndPoint(0) + (ir0 - beamCurve2D.GetEndPoint(0)).Normalize() * (beamCurve2D.GetEndPoint(0) + (ir00 - beamCurve2D.GetEndPoint(0))).GetLength(),
                   beamCurve2D.GetEndPoint(1) + (ir0 - beamCurve2D.GetEndPoint(1)).Normalize() * (beamCurve2D.GetEndPoint(0) + (ir00 - beamCurve2D.GetEndPoint(0))).GetLength(),
                    beamCurve2D.Center);
                    return arcNew;
                }

                Arc arc = null;
                if (!PtFarEnough(beamCurve2D.GetEndPoint(0), ir00) && PtFarEnough(beamCurve2D.GetEndPoint(0), ir02))
                {
                    if (PtFarEnough(ir02, beamCurve2D.Center) && PtFarEnough(ir02, beamCurve2D.GetEndPoint(1)) &&
                        PtFarEnough(beamCurve2D.GetEndPoint(1), (beamCurve2D.GetEndPoint(1) - beamCurve2D.Center).Normalize() * ((beamCurve2D.GetEndPoint(1) - beamCurve2D.Center) + (ir02 - beamCurve2D.Center)).GetLength()))
                    {
                        Arc arcNew = Arc.Create(beamCurve2D.GetEndPoint(1) + (beamCurve2D.GetEndPoint(1) - beamCurve2D.Center).Normalize() * ((beamCurve2D.GetEndPoint(1) - beamCurve2D.Center) + (ir02 - beamCurve2D.Center)).GetLength(),
                        ir02 + (beamCurve2D.GetEndPoint(1) - beamCurve2D.Center).Normalize() * ((beamCurve2D.GetEndPoint(1) - beamCurve2D.Center) + (ir02 - beamCurve2D.Center)).GetLength(),
                        beamCurve2D.Center);
                        arc = arcNew;
                    }
                }
                else if (!PtFarEnough(beamCurve2D.GetEndPoint(1), ir00) && PtFarEnough(beamCurve2D.GetEndPoint(1), ir02))
                {
                    if (PtFarEnough(ir02, beamCurve2D.Center) && PtFarEnough(ir02, beamCurve2D.GetEndPoint(0)) &&
                        PtFarEnough(beamCurve2D.GetEndPoint(0), (beamCurve2D.GetEndPoint(0) - beamCurve2D.Center).Normalize() * ((beamCurve2D.GetEndPoint(0) - beamCurve2D.Center) + (ir02 - beamCurve2D.Center)).GetLength()))
                    {
                        Arc arcNew = Arc.Create(beamCurve2D.GetEndPoint(0) + (beamCurve2D.GetEndPoint(0) - beamCurve2D.Center).Normalize() * ((beamCurve2D.GetEndPoint(0) - beamCurve2D.Center) + (ir02 - beamCurve2D.Center)).GetLength(),
                        ir02 + (beamCurve2D.GetEndPoint(0) - beamCurve2D.Center).Normalize() * ((beamCurve2D.GetEndPoint(0) - beamCurve2D.Center) + (ir02 - beamCurve2D.Center)).GetLength(),
                        beamCurve2D.Center);
                        arc = arcNew;
                    }
                }
                else if (ir00 != null && !PtFarEnough(beamCurve2D.GetEndPoint(0), ir00) && !PtFarEnough(ir00, beamCurve2D.Center) && !PtFarEnough(ir00, beamCurve2D.GetEndPoint(1)))
                {
                    bool sss = xyzs.All(x => Util.IsZero(x.Z - ir00.Z));

                    if (sss)
                    {
                        Arc arcNew = Arc.Create(ir00 + (ir00 - beamCurve2D.GetEndPoint(1)).Normalize() * (beamCurve2D.GetEndPoint(1) - ir00 + (ir00 - beamCurve2D.GetEndPoint(1))).GetLength(),
                        ir00 + (ir00 - beamCurve2D.GetEndPoint(1)).Normalize() * (beamCurve2D.GetEndPoint(1) - ir00 + (ir00 - beamCurve2D.GetEndPoint(1))).GetLength(),
                        beamCurve2D.GetEndPoint(1) + (ir00 - beamCurve2D.GetEndPoint(1)).Normalize() * (beamCurve2D.GetEndPoint(1) - ir00 + (ir00 - beamCurve2D.GetEndPoint(1))).GetLength());
                        arc = arcNew;
                    }
                }
                else if (ir00 != null && !PtFarEnough(beamCurve2D.GetEndPoint(1), ir00) && !PtFarEnough(ir00, beamCurve2D.Center) && !PtFarEnough(ir00, beamCurve2D.GetEndPoint(0)))
                {
                    bool sss = xyzs.All(x => Util.IsZero(x.Z - ir00.Z));

                    if (sss)
                    {
                        Arc arcNew = Arc.Create(ir00 + (ir00 - beamCurve2D.GetEndPoint(0)).Normalize() * (beamCurve2D.GetEndPoint(0) - ir00 + (ir00 - beamCurve2D.GetEndPoint(0))).GetLength(),
                        ir00 + (ir00 - beamCurve2D.GetEndPoint(0)).Normalize() * (beamCurve2D.GetEndPoint(0) - ir00 + (ir00 - beamCurve2D.GetEndPoint(0))).GetLength(),
                        beamCurve2D.GetEndPoint(0) + (ir00 - beamCurve2D.GetEndPoint(0)).Normalize() * (beamCurve2D.GetEndPoint(0) - ir00 + (ir00 - beamCurve2D.GetEndPoint(0))).GetLength());
                        arc = arcNew;
                    }
                }
                return arc;
            }
            catch (Exception ex) 
            {
                // Rethrows as the exception Marshal maps from the HResult; the return below is
                // reached only when that HResult is not a failure code.
                System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(ex.HResult);
                return null;
            }
        }

        /// <summary>
        /// Builds an arc about oldArc's center from pt0 to pt1. Each point is pushed outward along
        /// its radius by the gap between pt0 and the spot where a ray from the center toward pt0,
        /// twice the radius long, meets oldArc. With radius 8 and pt0 at 3 ft the gap is 5, so pt0
        /// ends at 8 ft.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Arc CreateArc(XYZ pt0, XYZ pt1, Arc oldArc)
        {
            XYZ cPt = oldArc.Center;
            Line l = Line.CreateBound(cPt, cPt + 2 * oldArc.Radius * (pt0 - cPt).Normalize());
            IntersectionResultArray ir = null;
            SetComparisonResult sr = l.Intersect(oldArc, out ir);
            XYZ interp = null;
            if (sr == SetComparisonResult.Overlap)
            {
                var t1 = ir.ForwardIterator();
                interp = t1.MoveNext() ? (t1.Current as IntersectionResult).XYZPoint : null;
            }
            interp = new XYZ(interp.X, interp.Y, oldArc.Center.Z);
            return Arc.Create(pt0 + (pt0 - oldArc.Center).Normalize() * (pt0 - interp).GetLength(),
                        pt1 + (pt1 - oldArc.Center).Normalize() * (pt0 - interp).GetLength(),
                        oldArc.Center);
        }


        /// <summary>
        /// True only when the points are not almost equal under Revit's default tolerance and are
        /// farther apart than MinLineLength; both tests must pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool PtFarEnough(XYZ xYZ1, XYZ xYZ2)
        {
            bool eq = xYZ1.IsAlmostEqualTo(xYZ2);
            bool gte = xYZ1.DistanceTo(xYZ2) > (Util.MinLineLength);
            return !eq && gte;
        }

        /// <summary>
        /// Picks the floor face whose floor solid overlaps most with a thin vertical band cut along
        /// the beam. It returns the two ends of that face's first edge, raised 0.0001 ft, and sets
        /// faceDir to the face's upward normal. The band is the beam's bounding-box footprint,
        /// extruded from its bottom to 1 ft above its top and trimmed close to the vertical plane
        /// through the beam. Returns null for a vertical beam, a missing curve or box, no overlap,
        /// or a face failing the parallel test on faceDir.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<XYZ> IsSideCoin(ElementId key, Dictionary<Face, ElementId> dicFloorFace, Document doc, int style, ref XYZ faceDir)
        {
            List<XYZ> listXYZ = new List<XYZ>();
            Element beam = doc.GetElement(key);
            Curve curve = GetBeamCurve(beam);
            if (curve == null) return null;
            XYZ dir2D = (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();

            // 【5】循环每个Dict
            XYZ dir = dir2D;
            // Vertical beams are refused because side below would be the zero cross product with
            // Z.
            if (Util.IsEqual(dir2D.X, 0) && Util.IsEqual(dir2D.Y, 0))
                return null;
            BoundingBoxXYZ bb1 = beam.get_BoundingBox(null);
            if (bb1 == null) return null;
            XYZ pt1 = new XYZ(bb1.Min.X, bb1.Max.Y, bb1.Min.Z);
            XYZ pt2 = new XYZ(bb1.Max.X, bb1.Max.Y, bb1.Min.Z);
            XYZ pt3 = new XYZ(bb1.Max.X, bb1.Min.Y, bb1.Min.Z);

            CurveLoop cl = CurveLoop.Create(new List<Curve> {
                Line.CreateBound(bb1.Min,pt1),
                Line.CreateBound(pt1,pt2),
                Line.CreateBound(pt2,pt3),
                Line.CreateBound(pt3,bb1.Min)
            });
            // The extrusion height is the box height plus 1 ft, so the solid reaches 1 ft above
            // the beam's top.
            Solid s = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { cl }, XYZ.BasisZ, bb1.Max.Z - bb1.Min.Z + 1);

            // 沿梁定位线两侧各 1mm 切出薄片
            XYZ side = dir.CrossProduct(XYZ.BasisZ).Normalize();
            XYZ origin = curve.GetEndPoint(0);
            Solid s2 = BooleanOperationsUtils.CutWithHalfSpace(
                BooleanOperationsUtils.CutWithHalfSpace(s, Plane.CreateByNormalAndOrigin(side, origin - side / 304.8)),
                Plane.CreateByNormalAndOrigin(-side, origin + side / 304.8));
            // A fully cut-away band ends the search with null.
            if (s2 == null) return null;

            Dictionary<Face, double> dictFloorFaceFMSameLineLength = new Dictionary<Face, double>();
            foreach (var kv in dicFloorFace)
            {
                PlanarFace floorFace = kv.Key as PlanarFace;
                Element floor = doc.GetElement(kv.Value);
                if (floorFace == null || floor == null) continue;
                GeometryElement floorGeo = floor.get_Geometry(new Options());
                if (floorGeo == null) continue;
                Solid floorSolid = null;
                // Only the floor's first Solid with positive volume is used; its other solids are
                // ignored.
                foreach (GeometryObject go in floorGeo)
                {
                    if (go is Solid gs && gs.Volume > 0)
                    {
                        floorSolid = gs;
                        break;
                    }
                }
                if (floorSolid == null) continue;
                Solid common = null;
                try
                {
                    // A failing Boolean operation skips that floor rather than ending the search.
                    common = BooleanOperationsUtils.ExecuteBooleanOperation(s2, floorSolid, BooleanOperationsType.Intersect);
                }
                catch (Exception)
                {
                    continue;
                }
                if (common == null || common.Volume <= 0) continue;
                // The overlap volume scores the face; face keys come from a dictionary, so Add
                // never meets a duplicate.
                dictFloorFaceFMSameLineLength.Add(floorFace, common.Volume);
            }
            // Highest overlap wins; ties keep the dictionary's enumeration order.
            var bestFace = dictFloorFaceFMSameLineLength.OrderByDescending(e => e.Value)
                .Select(e => e.Key)
                .FirstOrDefault();
            if (bestFace == null)
                return null;
            PlanarFace bestPlanarFace = bestFace as PlanarFace;
            // Only the first curve of the face's first edge loop supplies the points, so they are
            // that edge's ends, not points under the beam.
            CurveLoop ccp = bestPlanarFace.GetEdgesAsCurveLoops().First();

            var cur = new List<Curve>(ccp);
            XYZ startPt = cur[0].GetEndPoint(0);
            XYZ endPt = cur[0].GetEndPoint(1);
            XYZ norFC = bestPlanarFace.FaceNormal;
            // Same parallel test as GetBanViaDir's vertical case, applied here to any non-vertical
            // beam.
            if (Util.IsEqual(norFC.AngleOnPlaneTo(faceDir, dir2D), 0) ||
                    Util.IsEqual(norFC.AngleOnPlaneTo(faceDir, dir2D), Math.PI))
            {
                if (norFC.Z > 0)
                    faceDir = norFC;
                else
                    faceDir = -norFC;
            }
            else
            {
                return null;
            }
            // Both points are lifted 0.0001 ft above the face's edge.
            if (!listXYZ.Contains(startPt + XYZ.BasisZ * 0.0001)) listXYZ.Add(startPt + XYZ.BasisZ * 0.0001);
            if (!listXYZ.Contains(endPt + XYZ.BasisZ * 0.0001)) listXYZ.Add(endPt + XYZ.BasisZ * 0.0001);


            return listXYZ;
        }

        /// <summary>
        /// Projects the point onto the face's infinite plane along its normal, then takes each
        /// coordinate along which the normal has a component from that projection. For a horizontal
        /// plane at Z 10, point (3,4,2) gives (3,4,10).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XYZ XyzZProjectPF(XYZ xyz, PlanarFace pf)
        {
            // P = P0 + λ*normalVector;
            //λ= (P1 – P0).normalVector / (normalVector.normalVector);

            double lambda = ((pf.Origin - xyz).DotProduct(pf.FaceNormal) / (pf.FaceNormal.DotProduct(pf.FaceNormal)));
            var projPt = xyz + pf.FaceNormal * lambda;
            var newPt = xyz;
            // A zero normal component leaves projPt equal to xyz on that axis, so the result
            // always equals projPt, the foot of the perpendicular from xyz to the plane.
            if (Math.Abs(pf.FaceNormal.Z) > 0) newPt = new XYZ(newPt.X, newPt.Y, projPt.Z);
            if (Math.Abs(pf.FaceNormal.X) > 0) newPt = new XYZ(projPt.X, newPt.Y, newPt.Z);
            if (Math.Abs(pf.FaceNormal.Y) > 0) newPt = new XYZ(newPt.X, projPt.Y, newPt.Z);

            return newPt;


        }

        /// <summary>
        /// Forwards to XyzZProjectPF; GetBanViaDir uses it for the beam's start, midpoint and end.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XYZ XyzProjectPF(XYZ xyz, PlanarFace pf)
        {
            var newp = XyzZProjectPF(xyz, pf);

            return newp;
        }
    }
}
