/*
 * Room geometry and door-profile helpers. For the room outline, GetBottomXyzList takes the room's
 * first solid, its lowest planar face and that face's loop with the greatest GetArea value, and
 * CreateCurveArray draws those points as model curves. For door outlines, CreateCurveArrayMid and
 * CreateCurveArrayOut walk every boundary segment and resolve its wall in the document
 * GetDoorDocument chooses. They collect the four-point profile DrawingUtil.DrawDoorProfile gives
 * for each insert. CreateModelLines then passes these profiles through ClipperUtil and
 * OffsetExtensionMethod before creating curves on the sketch plane. An optional transform maps
 * room points into the sketch plane's space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;



namespace CalreRen.GEO
{
    static class RoomExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetNeatArea(this Room room)
        {
            return room.Area / 100 * 100;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Solid GetRoomSolid(this Room room,Transform transform=null)
        {
            // Default Options are used. The first solid with at least one face is returned, so
            // empty solids are skipped; it is transformed when a transform is given, and null is
            // returned if there is none.
            var opt = new Options();
            GeometryElement geo = room.get_Geometry(opt);
            foreach (GeometryObject obj in geo)
            {
                Solid solid = obj as Solid;
                if (solid != null && solid.Faces.Size > 0)
                {
                    if (transform != null)
                        solid = SolidUtils.CreateTransformed(solid, transform);
                    return solid;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Face GetBottomFace(this Room room)
        {
            var roomSolid = GetRoomSolid(room);
            foreach (Face face in roomSolid.Faces)
            {
                if (face is PlanarFace)
                {
                    var pf = face as PlanarFace;
                    // The face origin's Z is compared exactly, with no tolerance, against the
                    // solid's box minimum. Null is returned when no planar face matches.
                    if (pf.Origin.Z == roomSolid.GetBoundingBox().Min.Z)
                        return face;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ModelCurveArray CreateCurveArray(this Room room, Document doc, SketchPlane sketchPlane, double offset, Transform transform)
        {
            // Points come back already transformed, and the curves are created in the sketch
            // plane's own document.
            var xyzList = room.GetBottomXyzList(transform);
            var modelCurveArray = sketchPlane.Document.Create.NewModelCurveArray(XYZListExtension.CreateCAByPoints(xyzList), sketchPlane);
            return modelCurveArray;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ModelCurveArray CreateCurveArrayMid(this Room room, SketchPlane sketchPlane, double offset, Transform transform)
        {
            var profileList = new List<List<XYZ>>();

            // Walls and inserts are looked up in the document GetDoorDocument picks, which may be
            // a linked document.
            var doc = GetDoorDocument(room);

            foreach (var boundaryList in room.GetBoundarySegments(new SpatialElementBoundaryOptions()))
            {
                foreach (var itemBs in boundaryList)
                {
                    // Segments without a wall are skipped. Every insert of the wall yields a
                    // profile, including openings and shadows, as GetAllInsertId defines.
                    var wall = GetWall(doc, itemBs);
                    if (wall == null)
                        continue;

                    var doorIds = GetAllInsertId(wall);
                    foreach (var doorId in doorIds)
                    {
                        var familyDoorProfileList = GetDoorMidProfilePoints(room, wall, doc, doorId, transform);
                        if(familyDoorProfileList != null)
                            profileList.Add(familyDoorProfileList);
                    }
                }
            }
            // Null, not an empty array, is returned when no door profile was found, so callers
            // must check for null.
            if (!profileList.Any())
                return null;

            return CreateModelLines(room, sketchPlane, profileList, offset, transform);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ModelCurveArray CreateCurveArrayOut(this Room room, SketchPlane sketchPlane, double offset, Transform transform)
        {
            var profileList = new List<List<XYZ>>();

            var doc = GetDoorDocument(room);

            foreach (var boundaryList in room.GetBoundarySegments(new SpatialElementBoundaryOptions()))
            {
                foreach (var itemBs in boundaryList)
                {
                    var wall = GetWall(doc, itemBs);
                    if (wall == null)
                        continue;

                    var doorIds = GetAllInsertId(wall);
                    foreach (var doorId in doorIds)
                    {
                        // Same walk as CreateCurveArrayMid, but GetDoorOutProfilePoints supplies
                        // each profile.
                        var familyDoorProfileList = GetDoorOutProfilePoints(room, wall, doc, doorId, transform);
                        if (familyDoorProfileList != null)
                            profileList.Add(familyDoorProfileList);
                    }
                }
            }
            if (!profileList.Any())
                return null;

            return CreateModelLines(room, sketchPlane, profileList, offset, transform);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<XYZ> GetBottomXyzList(this Room room,Transform transform)
        {
            List<Solid> sdList = new List<Solid>();
            GeometryElement geometryElement = room.get_Geometry(new Options());
            foreach (GeometryObject geomtryObject in geometryElement)
            {
                Solid soild = geomtryObject as Solid;
                // Instance symbol geometry is read with the inverse of the instance transform.
                // Solids from both sources share one list, and only the first solid is used below.
                GeometryInstance instance = geomtryObject as GeometryInstance;
                if (soild != null)
                {
                    sdList.Add(soild);
                }
                if (instance != null)
                {
                    foreach (GeometryObject geomtryObject_solid in instance.GetSymbolGeometry(instance.Transform.Inverse))
                    {
                        Solid soild_solid = geomtryObject_solid as Solid;
                        if (soild_solid != null)
                        {
                            sdList.Add(soild_solid);
                        }
                    }
                }
            }
            // First throws InvalidOperationException when no solid was found.
            Solid solid = sdList.First();
            PlanarFace bottomFace = solid.Faces.OfType<PlanarFace>().OrderBy(pf => pf.Origin.Z).First();
            // The loop with the greatest GetArea value is kept. Every edge in it must be a Line,
            // or the Cast below throws InvalidCastException.
            EdgeArray edgeArray = bottomFace.EdgeLoops.Cast<EdgeArray>().OrderByDescending(ea => ea.GetArea()).First();
            // Each edge gives its start point, so the list holds the loop's vertices in edge order
            // without repeating the first vertex.
            List<XYZ> xyzList = edgeArray.GetCurveArray().Cast<Line>().Select(l => l.GetEndPoint(0)).ToList();
            for (int i = 0; i < xyzList.Count; i++)
                xyzList[i] = transform == null ? xyzList[i] : transform.OfPoint(xyzList[i]);

            return xyzList;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Document GetDoorDocument(Room room)
        {
            var doc = DocumentUtils.CurrenntDocument;
            // First pass: elements depending on the room's level and filtered to that level that
            // are Levels passing the name test. A match keeps the current document.
            foreach (var level in room.Level.GetDependentElements(new ElementLevelFilter(room.Level.Id)).Select(item => doc.GetElement(item) as Level))
            {
                if (level != null && level.Name.Contains("0-12.") && !level.Name.EndsWith("ss"))
                {
                    return doc;
                }
            }

            // Second pass: RevitLinkInstances depending on the level, with the same name test. A
            // match returns that link's document, and a null link document raises
            // ApplicationException. With no match, the current document is used.
            var levels = room.Level.GetDependentElements(new ElementClassFilter(typeof(RevitLinkInstance))).Select(item => doc.GetElement(item));
            foreach (var level in levels)
            {
                if (level.Name.Contains("0-12.") && !level.Name.EndsWith("ss"))
                {
                    var doorDoc = (level as RevitLinkInstance).GetLinkDocument();
                    if (doorDoc == null)
                        throw new ApplicationException(string.Format("本项目有链接文件未载入！请确认当前文档所有的链接文件是否载入 "));
                    return doorDoc;
                }
            }
            return doc;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ModelCurveArray CreateModelLines(Room room, SketchPlane sketchPlane, List<List<XYZ>> familyDoorProfileList, double offset, Transform transform)
        {
            // All profiles go to ClipperUtil.GetClipPoints together with 1 and miter joins. Each
            // resulting point list is offset by offset, turned into curves by CreateCAByPoints and
            // drawn on the sketch plane, and every model curve is collected into one array.
            var clipperList = ClipperUtil.GetClipPoints(1, ClipperLib.JoinType.jtMiter, familyDoorProfileList);

            var modelCurveArray = new ModelCurveArray();

            foreach (var xyzList in clipperList)
            {
                var curveArray = XYZListExtension.CreateCAByPoints(OffsetExtensionMethod.CreateOffset(xyzList, offset));
                foreach (ModelCurve modelCurve in sketchPlane.Document.Create.NewModelCurveArray(curveArray, sketchPlane))
                    modelCurveArray.Append(modelCurve);
            }

            return modelCurveArray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Wall GetWall(Document document, BoundarySegment itemBs)
        {

            // An invalid ElementId means there is no bounding element, so null is returned. In a
            // linked document, LinkElementId is looked up instead, and any element that isn't a
            // wall also gives null.
            if (itemBs.ElementId != ElementId.InvalidElementId)
                return document.GetElement(document.IsLinked ? itemBs.LinkElementId : itemBs.ElementId) as Wall;

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Wall GetWallInCurrenDoc(Room room, BoundarySegment itemBS)
        {
            return DocumentUtils.CurrenntDocument.GetElement(GetWallIdInCurrentDoc(itemBS)) as Wall;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ElementId GetWallIdInCurrentDoc(BoundarySegment itemBS)
        {
            return itemBS.ElementId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<ElementId> GetAllInsertId(Wall wall)
        {
            // FindInserts(true, true, false, false) includes rectangular openings and shadows, and
            // excludes embedded walls and shared embedded inserts.
            return wall.FindInserts(true, true, false, false).ToList();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<XYZ> GetDoorMidProfilePoints(Room room, Wall wall, Document document, ElementId doorId, Transform transform)
        {
            // The first four profile points are used, each passed through transform when one is
            // given. A null profile gives null.
            var profilePoints = DrawingUtil.DrawDoorProfile(room, wall, document, doorId);

            if (profilePoints != null)
            {
                var p1 = transform == null ? profilePoints[0] : transform.OfPoint(profilePoints[0]);
                var p2 = transform == null ? profilePoints[1] : transform.OfPoint(profilePoints[1]);
                var p3 = transform == null ? profilePoints[2] : transform.OfPoint(profilePoints[2]);
                var p4 = transform == null ? profilePoints[3] : transform.OfPoint(profilePoints[3]);

                return new List<XYZ>() { p1, p2, p3, p4 };

            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<XYZ> GetDoorOutProfilePoints(Room room, Wall wall, Document document, ElementId doorId, Transform transform)
        {
            var profilePoints = DrawingUtil.DrawDoorProfile(room, wall, document, doorId);

            if (profilePoints != null)
            {
                var p1 = transform == null ? profilePoints[0] : transform.OfPoint(profilePoints[0]);
                var p2 = transform == null ? profilePoints[1] : transform.OfPoint(profilePoints[1]);
                var p3 = transform == null ? profilePoints[2] : transform.OfPoint(profilePoints[2]);
                var p4 = transform == null ? profilePoints[3] : transform.OfPoint(profilePoints[3]);

                return new List<XYZ>() { p1, p2, p3, p4 };

            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetPlaneZ(SketchPlane sketchPlane)
        {
            return sketchPlane.GetPlane().Origin.Z;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FamilyInstance GetDoorInDoc(Document document, ElementId itemId)
        {
            // A null or invalid id gives null without a lookup.
            if (itemId == null || itemId == ElementId.InvalidElementId)
                return null;

            return document.GetElement(itemId) as FamilyInstance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Line GetWallLocLine(Wall wall)
        {
            return (wall.Location as LocationCurve).Curve as Line;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetHalfWallWidth(Wall wall)
        {
            return wall.GetCompoundStructure().GetWidth() / 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetHalfDoorWidth(FamilyInstance familyInstance)
        {
            // Revit lengths are in feet, so 50 / 304.8 is 50 mm and 10 / 304.8 is 10 mm. With a
            // nonzero 洞口尺寸/宽度 the result is (width + 50 mm) / 2, so 900 mm gives 475 mm. Otherwise
            // 宽度 plus 10 mm is returned.
            if(familyInstance.getPara("洞口尺寸","宽度") != 0)
                return (familyInstance.getPara("洞口尺寸", "宽度") + 50 / 304.8) / 2;
            return familyInstance.getPara("宽度")+10 / 304.8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XYZ GetDoorLocPoint(FamilyInstance familyInstance)
        {
            return (familyInstance.Location as LocationPoint).Point;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XYZ GetInRoomDirectionFromWallLocationLine(Room room, Wall wall, XYZ p, Line line, Transform transform)
        {
            // The transform is inverted so that candidate points, which are in transformed
            // coordinates, can be tested against the room in its own space. A null transform
            // becomes identity.
            transform = transform == null ? Transform.Identity : transform.Inverse;

            // Only directions almost equal to +X or +Y are handled; other lines, including
            // reversed ones, return p. The point one wall width along +Y is tried first. If it is
            // not in the room, the point one width along −Y is returned.
            if (line.Direction.IsAlmostEqualTo(XYZ.BasisY) || line.Direction.IsAlmostEqualTo(XYZ.BasisX))
            {
                if (room.IsPointInRoom(transform.OfPoint(p + XYZ.BasisY.Normalize() * wall.GetCompoundStructure().GetWidth())))
                    return p + XYZ.BasisY.Normalize() * wall.GetCompoundStructure().GetWidth();
                else
                    return p - XYZ.BasisY.Normalize() * wall.GetCompoundStructure().GetWidth();
            }
            return p;
        }
    }
}
