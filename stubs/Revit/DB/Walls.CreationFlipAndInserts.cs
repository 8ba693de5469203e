// A stand-in for Revit's API, written for this project's callers: family instances, wall creation with type and height, flip and facing, groups, openings, reference planes, rooms at a point.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Architecture;

namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance : Element { }

    public partial class Wall
    {
        private bool flipped;

        /// <summary>A wall of the given type on the given level; it carries the constraint parameters that the callers read by their names in Revit's Chinese UI.</summary>
        public static Wall Create(Document document, Curve curve, ElementId wallTypeId, ElementId levelId, double height, double offset, bool flip, bool structural)
        {
            var wall = Create(document, curve, levelId, structural);
            if (document.GetElement(wallTypeId) is WallType type)
            {
                wall.LoadType(type);
                wall.TypeIdValue = type.Id;
            }
            wall.flipped = flip;
            wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).Load(offset, StorageType.Double);
            wall.AddParameter("底部限制条件", levelId);
            wall.AddParameter("底部偏移", offset);
            wall.AddParameter("无连接高度", height);
            wall.AddParameter("顶部偏移", 0.0);
            wall.AddParameter("顶部约束", ElementId.InvalidElementId);
            return wall;
        }

        public bool Flipped => flipped;

        public bool Flip()
        {
            Document?.EnsureTransaction();
            flipped = !flipped;
            Document?.MarkModified(Id);
            return true;
        }

        /// <summary>The exterior side: square to the location line, to its left; reversed when flipped.</summary>
        public XYZ Orientation
        {
            get
            {
                var curve = (Location as LocationCurve)?.Curve;
                if (curve == null)
                {
                    return XYZ.BasisY;
                }
                var facing = XYZ.BasisZ.CrossProduct(curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
                return flipped ? -facing : facing;
            }
        }

        /// <summary>The openings, doors and windows hosted by this wall.</summary>
        public IList<ElementId> FindInserts(bool addRectOpenings, bool includeShadows, bool includeEmbeddedWalls, bool includeSharedEmbeddedInserts)
        {
            return Document.AllElements.Where(e => e is Opening o && o.Host?.Id == Id).Select(e => e.Id).ToList();
        }
    }

    public partial class Location
    {
        public bool Move(XYZ translation)
        {
            switch (this)
            {
                case LocationCurve lc:
                    lc.Curve = lc.Curve.CreateTransformed(Transform.CreateTranslation(translation));
                    return true;
                case LocationPoint lp:
                    lp.Point = lp.Point + translation;
                    return true;
            }
            return false;
        }
    }

    public partial class Opening : Element
    {
        public Element Host { get; internal set; }
        public bool IsRectBounder { get; internal set; }
    }

    public partial class ReferencePlane : Element
    {
        public XYZ BubbleEnd { get; internal set; } = XYZ.Zero;
        public XYZ FreeEnd { get; internal set; } = XYZ.BasisX;
    }

    public partial class GroupType : ElementType { }

    public partial class Group : Element
    {
        public IList<ElementId> GetMemberIds() => Document.AllElements.Where(e => e.GroupId == Id).Select(e => e.Id).ToList();
    }

    public partial class Element
    {
        public ElementId GroupId { get; internal set; } = ElementId.InvalidElementId;
    }

    public partial class Document
    {
        /// <summary>The room whose box holds the point, or null.</summary>
        public Room GetRoomAtPoint(XYZ point)
        {
            return AllElements.OfType<Room>().FirstOrDefault(r =>
            {
                var box = r.get_BoundingBox(null);
                return box != null && point.X >= box.Min.X && point.X <= box.Max.X && point.Y >= box.Min.Y && point.Y <= box.Max.Y;
            });
        }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room : SpatialElement { }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}
