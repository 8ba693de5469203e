// A stand-in for Revit's API, written for this project's callers: a floor from an outline (the pre-2022 doc.Create.NewFloor) and an opening cut in it.
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A floor of the type on the level; its box is the outline's, one foot deep below it.</summary>
        public Floor NewFloor(CurveArray profile, FloorType floorType, Level level, bool structural)
        {
            var floor = new Floor { Category = Categories.Get(BuiltInCategory.OST_Floors) };
            floor.LevelId = level?.Id ?? ElementId.InvalidElementId;
            floor.TypeIdValue = floorType?.Id ?? ElementId.InvalidElementId;
            var points = profile.Cast<Curve>().SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
            // The stand-in's floor box runs between the two corners of its location line.
            floor.Location = new LocationCurve(floor, Line.CreateBound(
                new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z) - 1),
                new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z))));
            Owner.AddNew(floor);
            floor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).Load(0.0, StorageType.Double);
            return floor;
        }

        /// <summary>An opening through the host along the outline.</summary>
        public Opening NewOpening(Element host, CurveArray profile, bool perpendicularFace)
        {
            var opening = new Opening { Host = host, IsRectBounder = false };
            opening.LevelId = host.LevelId;
            Owner.AddNew(opening);
            return opening;
        }
    }
}
