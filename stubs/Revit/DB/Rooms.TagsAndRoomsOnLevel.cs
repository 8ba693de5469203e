// A stand-in for Revit's API, written for this project's callers: room tags and their types, rooms placed on a level, text notes by width, moving elements, failing ids.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Architecture;

namespace Autodesk.Revit.DB.Architecture
{
    /// <summary>A room tag type; a model file names it as class "Architecture.RoomTagType".</summary>
    public partial class RoomTagType : FamilySymbol { }

    /// <summary>A tag on a room, with its head at a point.</summary>
    public partial class RoomTag : Element
    {
        private XYZ head = XYZ.Zero;
        internal ElementId RoomId { get; set; } = ElementId.InvalidElementId;

        public Room Room => Document?.GetElement(RoomId) as Room;

        public XYZ TagHeadPosition
        {
            get => head;
            set { Document?.EnsureTransaction(); head = value; Document?.MarkModified(Id); }
        }

        internal void MoveHead(XYZ translation) { head = head + translation; }
    }

    public partial class Room
    {
        /// <summary>
        /// The closest walls of the level around the point, one on each side (walls along X above and
        /// below it, walls along Y left and right of it), give the room its rectangular boundary.
        /// </summary>
        internal void BoundByWallsAround(Level level, UV point)
        {
            var lines = Document.AllElements.OfType<Wall>().Where(w => w.LevelId == level.Id)
                .Select(w => (w.Location as LocationCurve)?.Curve as Line).Where(l => l != null).ToList();
            double Nearest(Func<Line, bool> along, Func<Line, double> at, Func<double, bool> side, bool max)
            {
                var values = lines.Where(along).Select(at).Where(side).ToList();
                if (values.Count == 0) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The point is not enclosed by walls.");
                return max ? values.Max() : values.Min();
            }
            bool SpansX(Line l) => Math.Abs(l.Direction.Y) < 1e-9 && Math.Min(l.GetEndPoint(0).X, l.GetEndPoint(1).X) <= point.U && point.U <= Math.Max(l.GetEndPoint(0).X, l.GetEndPoint(1).X);
            bool SpansY(Line l) => Math.Abs(l.Direction.X) < 1e-9 && Math.Min(l.GetEndPoint(0).Y, l.GetEndPoint(1).Y) <= point.V && point.V <= Math.Max(l.GetEndPoint(0).Y, l.GetEndPoint(1).Y);
            var bottom = Nearest(SpansX, l => l.GetEndPoint(0).Y, y => y < point.V, true);
            var top = Nearest(SpansX, l => l.GetEndPoint(0).Y, y => y > point.V, false);
            var left = Nearest(SpansY, l => l.GetEndPoint(0).X, x => x < point.U, true);
            var right = Nearest(SpansY, l => l.GetEndPoint(0).X, x => x > point.U, false);
            var z = level.Elevation;
            var corners = new[] { new XYZ(left, bottom, z), new XYZ(right, bottom, z), new XYZ(right, top, z), new XYZ(left, top, z) };
            BoundaryLoops.Clear();
            BoundaryLoops.Add(Enumerable.Range(0, 4).Select(i => new BoundarySegment(Line.CreateBound(corners[i], corners[(i + 1) % 4]), ElementId.InvalidElementId)).ToList());
        }
    }
}

namespace Autodesk.Revit.DB
{
    /// <summary>An element id in the host document or in a link.</summary>
    public partial class LinkElementId
    {
        public LinkElementId(ElementId hostElementId) { HostElementId = hostElementId; }
        public ElementId HostElementId { get; }
    }

    public enum ElementTypeGroup { TextNoteType }

    public partial class Document
    {
        /// <summary>The stand-in keeps no loaded links to update.</summary>
        public void RegenerateLoadedLinks(ElementId categoryId, bool regenerateAll) { }

        /// <summary>The first type of the group in the document.</summary>
        public ElementId GetDefaultElementTypeId(ElementTypeGroup group)
        {
            return AllElements.OfType<TextNoteType>().Select(t => t.Id).FirstOrDefault() ?? ElementId.InvalidElementId;
        }
    }

    public partial class TextNote
    {
        public static TextNote Create(Document document, ElementId viewId, XYZ position, double width, string text, TextNoteOptions options)
            => Create(document, viewId, position, text, options);
    }

    public static partial class ElementTransformUtils
    {
        /// <summary>Moves the element's location (a tag: its head) by the vector.</summary>
        public static void MoveElement(Document document, ElementId elementToMove, XYZ translation)
        {
            document.EnsureTransaction();
            var element = document.GetElement(elementToMove);
            if (element is RoomTag tag) tag.MoveHead(translation);
            else element.Location?.Move(translation);
            document.MarkModified(elementToMove);
        }
    }

    public partial class FailureMessageAccessor
    {
        internal List<ElementId> FailingIds { get; } = new List<ElementId>();
        public ICollection<ElementId> GetFailingElementIds() => FailingIds;
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        /// <summary>A tag on the room at the point, of the document's first room tag type, on the room's level.</summary>
        public RoomTag NewRoomTag(LinkElementId roomId, UV point, ElementId viewId)
        {
            var room = (Room)Owner.GetElement(roomId.HostElementId);
            var type = Owner.AllElements.OfType<RoomTagType>().FirstOrDefault();
            var tag = new RoomTag { RoomId = room.Id, Category = Categories.Get(BuiltInCategory.OST_RoomTags) };
            tag.TagHeadPosition = new XYZ(point.U, point.V, room.Level?.Elevation ?? 0);
            if (type != null)
            {
                tag.TypeIdValue = type.Id;
                tag.SetNameSilently(type.Name);
            }
            Owner.AddNew(tag);
            return tag;
        }

        /// <summary>A room on the level at the point, bounded by the level's walls around it.</summary>
        public Room NewRoom(Level level, UV point)
        {
            var room = new Room { LevelId = level.Id, Category = Categories.Get(BuiltInCategory.OST_Rooms) };
            Owner.AddNew(room);
            room.BoundByWallsAround(level, point);
            return room;
        }
    }
}
