/*
 * Locates Revit faces and solids for picked references and elements. GetFaceByFaceReference asks
 * GetSolidList for the solids of the referenced element and matches faces by stable
 * representation. GetSolidList resolves through a RevitLinkInstance when the reference points into
 * a link. GetElementAllPlanarFace reads element geometry with references computed and descends
 * through instances with the recursive GetFaceList. The remaining methods filter the faces of a
 * solid or element by face type or by a nearby point.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using CalreRen.UI;

namespace CalreRen.GEO;

public static class BRIRODORGeoUtil
{
    /// <summary>
    ///     通过reference获取到Face
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="selectFace"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Face GetFaceByFaceReference(Document doc, Reference selectFace)
    {
        // Faces are compared by their stable representation strings in doc, so a face matches only
        // when Revit gives it the same reference text as selectFace. Faces with no Reference are
        // skipped, and null is returned when nothing matches.
        List<Solid> solids = GetSolidList(doc, selectFace);
        foreach (Solid solid in solids)
        {
            foreach (Face f in solid.Faces)
            {
                if (f.Reference == null || f.Reference.ConvertToStableRepresentation(doc) !=
                    selectFace.ConvertToStableRepresentation(doc))
                    continue;
                return f;
            }
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<Solid> GetSolidList(Document doc, Reference selectFace)
    {
        // GetElement returns an element when the reference is to the host document. For a linked
        // element it finds nothing, and the link path below is taken.
        Element selEle = doc.GetElement(selectFace);
        if (selEle != null) return selEle.GetSolidList(new Options());
        var transform = Transform.Identity;
        var isLink = false;
        // For a link, the element is read from the link document by LinkedElementId, and the
        // link's total transform is passed along with it.
        if (doc.GetElement(selectFace.ElementId) is RevitLinkInstance ins1)
        {
            selEle = ins1.GetLinkDocument().GetElement(selectFace.LinkedElementId);
            transform = ins1.GetTotalTransform();
            isLink = true;
        }

        return selEle.GetSolidList(new Options(), transform);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PlanarFace GetSelectionFaceBySolid(Solid solid, XYZ referPoint)
    {
        // Only planar faces are tested. The first face whose projection of referPoint lands within
        // 0.1 of the point on every axis is returned, so the point has to lie on the face or right
        // beside it.
        foreach (Face f in solid.Faces)
        {
            var f4 = f as PlanarFace;
            if (f4 == null) continue;
            // res starts as a copy of referPoint and is replaced by the projected point when
            // Project succeeds.
            var res = new XYZ(referPoint.X, referPoint.Y, referPoint.Z);
            try
            {
                // Project returns null when the point cannot be projected onto the face, and that
                // face is then skipped.
                IntersectionResult result = f.Project(referPoint);
                if (result == null) continue;
                res = result.XYZPoint;
            }
            catch
            {
            }

            if (!res.IsLocAlmostEqualTo(referPoint, 0.1)) continue;

            return f4;
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<PlanarFace> GetElementAllPlanarFace(Element element, ViewDetailLevel viewDetailLevel)
    {
        var rFaces = new List<PlanarFace>();
        Options options = element.Document.Application.Create.NewGeometryOptions();
        // ComputeReferences makes the returned faces carry References. Hidden geometry is left
        // out, and the detail level decides which representation of the element is read.
        options.ComputeReferences = true;
        options.IncludeNonVisibleObjects = false;
        options.DetailLevel = viewDetailLevel;
        GeometryElement geoEle = element.get_Geometry(options);
        foreach (GeometryObject geometryObject in geoEle)
        {
            List<Face> faceList = GetFaceList(geometryObject);
            if (faceList == null) continue;

            rFaces.AddRange(faceList.Where(f => f is PlanarFace).Cast<PlanarFace>());
        }

        return rFaces;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static List<Face> GetFaceList(GeometryObject geometryObject)
    {
        var faceList = new List<Face>();
        // Solids with no faces or with a volume below 0.00001 give null, so they add nothing to
        // the result.
        if (geometryObject is Solid solid)
        {
            if (solid.Faces.Size == 0 || solid.Volume < 0.00001) return null;
            foreach (Face face in solid.Faces)
            {
                faceList.Add(face);
            }

            return faceList;
        }

        // Instance geometry is walked through GetSymbolGeometry, recursing into each child. A face
        // already in the list is not added twice.
        if (geometryObject is GeometryInstance instance)
        {
            using (IEnumerator<GeometryObject> instEnumerator =
                   instance.GetSymbolGeometry().GetEnumerator())
            {
                while (instEnumerator.MoveNext())
                {
                    GeometryObject instObj = instEnumerator.Current;
                    List<Face> insList = GetFaceList(instObj);
                    if (insList == null) continue;
                    foreach (Face f in insList)
                        if (faceList != null && !faceList.Contains(f))
                            faceList.Add(f);
                }
            }

            return faceList;
        }

        // Any geometry that is neither a Solid nor a GeometryInstance yields null.
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<Face> GetFaceListByReference(Element elem)
    {
        List<Solid> eleSolids = elem.GetSolidList(new Options());
        var rList = new List<Face>();
        foreach (Solid s in eleSolids)
        foreach (Face face in s.Faces)
        {
            // Ruled, conical, cylindrical, Hermite and revolved faces are dropped. Planar faces
            // and every other kind of face are kept.
            if (face is RuledFace || face is ConicalFace || face is CylindricalFace ||
                face is HermiteFace || face is RevolvedFace)
                continue;
            rList.Add(face);
        }

        return rList;
    }
}
