using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace CalreRen.GEO
{
    /// <summary>
    /// 门洞轮廓
    /// </summary>
    public static class DrawingUtil
    {
        /// <summary>
        /// 墙上门（洞口）在平面上的轮廓：沿墙方向为门宽（参数“宽度”），垂直墙方向为墙厚，
        /// 高度取门的定位点；不是带定位点的族实例、墙不是直线或门宽为 0 时返回 null
        /// </summary>
        public static List<XYZ> DrawDoorProfile(Room room, Wall wall, Document document, ElementId doorId)
        {
            FamilyInstance door = document.GetElement(doorId) as FamilyInstance;
            LocationPoint doorLocation = door?.Location as LocationPoint;
            Line wallLine = (wall.Location as LocationCurve)?.Curve as Line;
            if (doorLocation == null || wallLine == null)
                return null;

            // The parameter name must match exactly; a missing one reads as 0, and the method
            // returns null.
            double halfDoorWidth = door.getPara("宽度") / 2;
            if (halfDoorWidth <= 0)
                return null;
            // Half the total thickness of the layers, so the profile spans the wall from face to
            // face.
            double halfWallWidth = wall.GetCompoundStructure().GetWidth() / 2;

            // Z is dropped so the profile stays horizontal even for a sloped wall line.
            XYZ direction = new XYZ(wallLine.Direction.X, wallLine.Direction.Y, 0).Normalize();
            // BasisZ × direction turns the direction 90° counterclockwise in plan, across the
            // wall.
            XYZ normal = XYZ.BasisZ.CrossProduct(direction);
            XYZ foot = wallLine.Project(doorLocation.Point).XYZPoint;
            // The foot lies on the wall location line, and the door's own height is kept.
            XYZ center = new XYZ(foot.X, foot.Y, doorLocation.Point.Z);

            // Corners run counterclockwise: a door 3 wide on a wall 1 thick along +X at the origin
            // gives (-1.5,-0.5), (1.5,-0.5), (1.5,0.5), (-1.5,0.5).
            return new List<XYZ>
            {
                center - direction * halfDoorWidth - normal * halfWallWidth,
                center + direction * halfDoorWidth - normal * halfWallWidth,
                center + direction * halfDoorWidth + normal * halfWallWidth,
                center - direction * halfDoorWidth + normal * halfWallWidth,
            };
        }
    }
}
