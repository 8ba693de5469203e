// A stand-in for Revit's API, written for this project's callers: rooms with boundaries, inserts hosted by walls and dependent elements for 001_CalreRen/GEO's room helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Architecture;

namespace Autodesk.Revit.DB
{
    public partial class SpatialElement
    {
        /// <summary>The closed boundary loops, walls named by id per segment.</summary>
        internal List<List<BoundarySegment>> BoundaryLoops { get; } = new List<List<BoundarySegment>>();
        internal double Height { get; set; } = 10;

        public Level Level => Document?.GetElement(LevelId) as Level;

        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            return BoundaryLoops.Select(l => (IList<BoundarySegment>)l.ToList()).ToList();
        }

        /// <summary>The area inside the outer loop (the shoelace sum of its segment ends).</summary>
        public double Area
        {
            get
            {
                var loop = BoundaryLoops.FirstOrDefault();
                if (loop == null) return 0;
                double a = 0;
                foreach (var s in loop)
                {
                    XYZ p = s.GetCurve().GetEndPoint(0), q = s.GetCurve().GetEndPoint(1);
                    a += p.X * q.Y - q.X * p.Y;
                }
                return Math.Abs(a) / 2;
            }
        }

        /// <summary>The box around the boundary, from the level up by the room's height.</summary>
        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            var points = BoundaryLoops.SelectMany(l => l).Select(s => s.GetCurve().GetEndPoint(0)).ToList();
            if (points.Count == 0) return base.get_BoundingBox(view);
            var z = Level?.Elevation ?? 0;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), z),
                Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), z + Height)
            };
        }
    }

}

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>The elements of the document that depend on this one and pass the filter: here, those on this level.</summary>
        public IList<ElementId> GetDependentElements(ElementFilter filter)
        {
            return Document.AllElements.Where(e => e != this && e.LevelId == Id && (filter == null || filter.PassesFilter(e))).Select(e => e.Id).ToList();
        }
    }

}

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room
    {
        /// <summary>Inside the box of the boundary's height, and inside the outer loop in plan.</summary>
        public bool IsPointInRoom(XYZ point)
        {
            var box = get_BoundingBox(null);
            var loop = BoundaryLoops.FirstOrDefault();
            if (box == null || loop == null || point.Z < box.Min.Z || point.Z > box.Max.Z) return false;
            var inside = false;
            foreach (var s in loop)
            {
                XYZ a = s.GetCurve().GetEndPoint(0), b = s.GetCurve().GetEndPoint(1);
                if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
