/*
 * Wall and element geometry helpers. GetGenerateWallTransform builds a local frame from the wall's
 * straight location line and a face, and GetGenarateBoundingbox boxes the wall's fine-detail solid
 * under that frame. Other methods collect solids from element geometry, with or without instance
 * transforms, and compute an offset from the compound-structure layers. The box method therefore
 * needs a wall with a straight location line, a compound structure and a solid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO
{
    public static class WallExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BoundingBoxXYZ GetGenarateBoundingbox(this Wall wall, PlanarFace pf)
        {
            var transform = wall.GetGenerateWallTransform(pf);

            var width = wall.GetCompoundStructure().GetWidth() / 2;

            var wallSolid = SolidUtils.CreateTransformed(wall.GetWallSoild(ViewDetailLevel.Fine), transform);

            // Only Y is widened, by half the compound width on each side. X and Z come straight
            // from the transformed solid's box.
            var xyzMax = new XYZ(wallSolid.GetBoundingBox().Max.X, wallSolid.GetBoundingBox().Max.Y + width, wallSolid.GetBoundingBox().Max.Z);
            var xyzMin = new XYZ(wallSolid.GetBoundingBox().Min.X, wallSolid.GetBoundingBox().Min.Y - width, wallSolid.GetBoundingBox().Min.Z);

            return new BoundingBoxXYZ { Max = xyzMax, Min = xyzMin };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Transform GetGenerateWallTransform(this Wall wall, PlanarFace pface)
        {
            Transform wallTransform;

            var locCrv = wall.Location as LocationCurve;
            var line = locCrv.Curve as Line;

            var lineStart = line.GetEndPoint(0);
            var lineEnd = line.GetEndPoint(1);
            var direction = (lineEnd - lineStart);

            var xDirec = direction.Normalize();
            // Y is the horizontal perpendicular Z×X, flipped to point along the face normal. A
            // wall from (0,0,0) to (10,0,0) gives X (1,0,0) and Y (0,1,0); a face normal of
            // (0,−1,0) flips Y to (0,−1,0).
            var yDirec = XYZ.BasisZ.CrossProduct(xDirec);
            var zDirec = XYZ.BasisZ;
            if (yDirec.DotProduct(pface.FaceNormal) < 0)
                yDirec = -yDirec;
            var origin = lineStart;

            var basis0 = new XYZ(xDirec.X, xDirec.Y, xDirec.Z);
            var basis1 = new XYZ(yDirec.X, yDirec.Y, yDirec.Z);
            var basis2 = new XYZ(zDirec.X, zDirec.Y, zDirec.Z);


            wallTransform = Transform.Identity;
            wallTransform.Origin = origin;
            wallTransform.BasisX = basis0;
            wallTransform.BasisY = basis1;
            wallTransform.BasisZ = basis2;

            return wallTransform;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Solid> GetSolidList(this Element ele, Options opt, Transform transform = null)
        {
            List<Solid> sdList = new List<Solid>();
            GeometryElement geometryElement = ele.get_Geometry(opt);
            // The transform is applied to the whole geometry before scanning. Instance symbol
            // geometry is then placed with each instance's own transform, and nested instances are
            // not entered.
            if (transform != null)
                geometryElement = geometryElement.GetTransformed(transform);
            foreach (GeometryObject geomtryObject in geometryElement)
            {
                Solid soild = geomtryObject as Solid;
                GeometryInstance instance = geomtryObject as GeometryInstance;
                if (soild != null)
                {
                    sdList.Add(soild);
                }
                if (instance != null)
                {
                    foreach (GeometryObject geomtryObject_solid in instance.GetSymbolGeometry(instance.Transform))
                    {
                        Solid soild_solid = geomtryObject_solid as Solid;
                        if (soild_solid != null)
                        {
                            sdList.Add(soild_solid);
                        }
                    }
                }
            }
            return sdList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Solid> GetSolidListOrByFamilyInstance(this Element ele, Options opt)
        {
            List<Solid> sdList = new List<Solid>();
            foreach (GeometryObject geomtryObject in ele.get_Geometry(opt))
            {
                Solid soild = geomtryObject as Solid;
                if (soild != null)
                {
                    sdList.Add(soild);
                }
                GeometryInstance instance = geomtryObject as GeometryInstance;
                if (instance != null)
                {
                    // SymbolGeometry is in the symbol's own coordinates, so these solids are not
                    // moved to the instance's position.
                    foreach (GeometryObject geomtryObject_solid in instance.SymbolGeometry)
                    {
                        Solid soild_solid = geomtryObject_solid as Solid;
                        if (soild_solid != null)
                        {
                            sdList.Add(soild_solid);
                        }
                    }
                }
            }
            return sdList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetMidOffsetFromLocation(this Wall wall)
        {
            // Example: a box Y from −0.5 to 0.5 with a last layer of 0.2 gives 0.8. A widest layer
            // of 0.6 then returns (0.3 − 0.8) / 2 = −0.25.
            var wallTypeOffset = wall.GetWallSoild(ViewDetailLevel.Fine).GetBoundingBox().Max.Y - wall.GetCompoundStructure().GetLayers().Last().Width - wall.GetWallSoild(ViewDetailLevel.Fine).GetBoundingBox().Min.Y;
            var liL = wall.GetCompoundStructure().GetLayers().Max(item => item.Width);
            return (liL / 2 - wallTypeOffset) / 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Solid GetWallSoild(this Wall wall, ViewDetailLevel detailLevel)
        {
            // Returns the first solid with faces at the given detail level, or null if there is
            // none.
            var opt = new Options();
            opt.DetailLevel = detailLevel;
            GeometryElement geo = wall.get_Geometry(opt);
            foreach (GeometryObject obj in geo)
            {
                Solid solid = obj as Solid;
                if (solid != null && solid.Faces.Size > 0)
                {
                    return solid;
                }
            }
            return null;
        }
    }
}
