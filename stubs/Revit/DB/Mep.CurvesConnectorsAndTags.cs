// A stand-in for Revit's API, written for this project's callers: MEP curves (pipes, ducts, trays, conduits), their connectors and fittings, MEP tags.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace Autodesk.Revit.DB
{
    public enum ConnectorType { Invalid = 0, End = 1, Curve = 2, Physical = 19, Logical = 64, MasterSurface = 128, NodeReference = 256 }

    public enum Domain { DomainUndefined, DomainHvac, DomainElectrical, DomainPiping, DomainCableTrayConduit }

    /// <summary>A connection point of an MEP curve (at one end of its location line) or of a fitting (at a fixed point).</summary>
    public partial class Connector
    {
        private readonly int end;
        private XYZ fixedOrigin;
        private readonly XYZ fixedDirection;
        internal readonly List<Connector> Links = new List<Connector>();

        internal Connector(Element owner, int end)
        {
            Owner = owner;
            this.end = end;
        }

        internal Connector(Element owner, XYZ origin, XYZ direction)
        {
            Owner = owner;
            end = -1;
            fixedOrigin = origin;
            fixedDirection = direction;
        }

        public Element Owner { get; }
        public ConnectorType ConnectorType => ConnectorType.End;
        /// <summary>
        /// Fittings and any other non-curve owner report piping here, even duct fittings; in Revit
        /// a duct fitting's connectors report HVAC.
        /// </summary>
        public Domain Domain => Owner is Pipe || Owner is FlexPipe ? Domain.DomainPiping : Owner is Duct || Owner is FlexDuct ? Domain.DomainHvac
            : Owner is MEPCurve ? Domain.DomainCableTrayConduit : Domain.DomainPiping;
        public int Id => Math.Max(end, 0);

        /// <summary>Setting it moves the curve's end (or the fitting's connection point) there.</summary>
        public XYZ Origin
        {
            get
            {
                if (end < 0)
                {
                    return fixedOrigin;
                }
                return ((Owner.Location as LocationCurve)?.Curve)?.GetEndPoint(end) ?? XYZ.Zero;
            }
            set
            {
                Owner.Document?.EnsureTransaction();
                if (end < 0)
                {
                    fixedOrigin = value;
                }
                else if (Owner.Location is LocationCurve lc)
                {
                    lc.Curve = end == 0 ? Line.CreateBound(value, lc.Curve.GetEndPoint(1)) : Line.CreateBound(lc.Curve.GetEndPoint(0), value);
                }
                Owner.Document?.MarkModified(Owner.Id);
            }
        }

        /// <summary>Its BasisZ points out of the owner, along the curve.</summary>
        public Transform CoordinateSystem
        {
            get
            {
                XYZ z = fixedDirection ?? XYZ.BasisZ;
                var curve = (Owner.Location as LocationCurve)?.Curve;
                if (end >= 0 && curve != null)
                {
                    var d = (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
                    z = end == 0 ? -d : d;
                }
                return new Transform { Origin = Origin, BasisZ = z };
            }
        }

        public bool IsConnected => Links.Count > 0;

        public ConnectorSet AllRefs
        {
            get
            {
                var set = new ConnectorSet();
                foreach (var c in Links) set.Insert(c);
                return set;
            }
        }

        public ConnectorManager ConnectorManager => (Owner as MEPCurve)?.ConnectorManager ?? (Owner as FamilyInstance)?.MEPModel?.ConnectorManager;

        public bool IsConnectedTo(Connector other) => Links.Contains(other);

        public void ConnectTo(Connector other)
        {
            Owner.Document?.EnsureTransaction();
            if (other.Owner.Id == Owner.Id)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("A connector cannot be connected to its own element.");
            }
            if (!Links.Contains(other)) Links.Add(other);
            if (!other.Links.Contains(this)) other.Links.Add(this);
            Owner.Document?.MarkModified(Owner.Id);
            other.Owner.Document?.MarkModified(other.Owner.Id);
        }

        public void DisconnectFrom(Connector other)
        {
            Owner.Document?.EnsureTransaction();
            Links.Remove(other);
            other.Links.Remove(this);
            Owner.Document?.MarkModified(Owner.Id);
        }
    }

    public partial class ConnectorSet : IEnumerable
    {
        private readonly List<Connector> items = new List<Connector>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Insert(Connector connector) { if (!items.Contains(connector)) items.Add(connector); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public ConnectorSetIterator ForwardIterator() => new ConnectorSetIterator(items);
    }

    public partial class ConnectorSetIterator : IEnumerator
    {
        private readonly List<Connector> items;
        private int index = -1;
        internal ConnectorSetIterator(List<Connector> items) { this.items = items; }
        public object Current => items[index];
        public bool MoveNext() => ++index < items.Count;
        public void Reset() { index = -1; }
    }

    public partial class ConnectorManager
    {
        private readonly List<Connector> connectors;
        internal ConnectorManager(IEnumerable<Connector> connectors) { this.connectors = connectors.ToList(); }
        internal void Add(Connector connector) => connectors.Add(connector);
        public Element Owner => connectors.FirstOrDefault()?.Owner;

        public ConnectorSet Connectors
        {
            get
            {
                var set = new ConnectorSet();
                foreach (var c in connectors) set.Insert(c);
                return set;
            }
        }

        public Connector Lookup(int index) => connectors.FirstOrDefault(c => c.Id == index);
    }

    /// <summary>A straight MEP run: two end connectors at the ends of its location line.</summary>
    public abstract partial class MEPCurve : Element
    {
        private ConnectorManager manager;

        public ConnectorManager ConnectorManager => manager ?? (manager = new ConnectorManager(new[] { new Connector(this, 0), new Connector(this, 1) }));

        public Level ReferenceLevel => Document?.GetElement(LevelId) as Level;
        public MEPSystem MEPSystem => Document?.AllElements.OfType<MEPSystem>().FirstOrDefault(s => s.MemberIds.Contains(Id));
        public bool CanModifyConnectors => true;
        public double Diameter => get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).AsDouble();
        public double Width => get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM).AsDouble();
        public double Height => get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM).AsDouble();
    }

    public partial class MEPCurveType : ElementType { }

    public partial class MEPModel
    {
        internal MEPModel(ConnectorManager manager) { ConnectorManager = manager; }
        public ConnectorManager ConnectorManager { get; }
    }

    public partial class MechanicalFitting : MEPModel
    {
        internal MechanicalFitting(ConnectorManager manager) : base(manager) { }
    }

    public partial class MEPSystem : Element
    {
        internal readonly List<ElementId> MemberIds = new List<ElementId>();
    }

    public partial class FamilyInstance
    {
        private MEPModel mepModel;

        /// <summary>A fitting's connectors; a fitting read from a model file gets one connector per point parameter "connector0", "connector1", ... (in the file: "x,y,z").</summary>
        public MEPModel MEPModel
        {
            get
            {
                if (mepModel == null)
                {
                    var manager = new ConnectorManager(new Connector[0]);
                    for (int i = 0; LookupParameter("connector" + i) != null; i++)
                    {
                        var xyz = LookupParameter("connector" + i).AsString().Split(',').Select(double.Parse).ToArray();
                        var point = new XYZ(xyz[0], xyz[1], xyz[2]);
                        var centre = (Location as LocationPoint)?.Point ?? point;
                        manager.Add(new Connector(this, point, (point - centre).Normalize()));
                    }
                    mepModel = new MechanicalFitting(manager);
                }
                return mepModel;
            }
        }

        internal void SetFittingConnectors(IEnumerable<Connector> connectors)
        {
            var manager = new ConnectorManager(new Connector[0]);
            mepModel = new MechanicalFitting(manager);
            foreach (var c in connectors)
            {
                var mine = new Connector(this, c.Origin, c.CoordinateSystem.BasisZ.Negate());
                manager.Add(mine);
                mine.Links.Add(c);
                c.Links.Add(mine);
            }
        }
    }

    /// <summary>An annotation tag on one element.</summary>
    public partial class IndependentTag : Element
    {
        private ElementId taggedId;

        /// <summary>The tagged element; a tag read from a model file names it in its "tagged" parameter (an id).</summary>
        internal ElementId TaggedId
        {
            get => taggedId ?? new ElementId(LookupParameter("tagged")?.AsInteger() ?? -1);
            set => taggedId = value;
        }
        private XYZ head = XYZ.Zero;

        public ICollection<ElementId> GetTaggedLocalElementIds() => new List<ElementId> { TaggedId };
        public ElementId TaggedLocalElementId => TaggedId;
        public bool HasLeader { get; set; }
        public TagOrientation TagOrientation { get; set; }

        public XYZ TagHeadPosition
        {
            get => head;
            set { Document?.EnsureTransaction(); head = value; Document?.MarkModified(Id); }
        }

        /// <summary>The tagged element is gone.</summary>
        public bool IsOrphaned => Document?.GetElement(TaggedId) == null;

        public static IndependentTag Create(Document document, ElementId ownerViewId, Reference reference, bool addLeader, TagMode tagMode, TagOrientation orientation, XYZ point)
        {
            // Every tag gets the pipe tag category here, whatever it tags; Revit gives a tag the
            // tag category of the element it tags.
            var tag = new IndependentTag
            {
                TaggedId = reference.ElementId,
                HasLeader = addLeader,
                TagOrientation = orientation,
                head = point,
                Category = Categories.Get(BuiltInCategory.OST_PipeTags),
                OwnerViewId = ownerViewId
            };
            document.AddNew(tag);
            return tag;
        }

        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;
    }

    public enum TagOrientation { Horizontal, Vertical, AnyModelDirection }
    public enum TagMode { TM_ADDBY_CATEGORY, TM_ADDBY_MULTICATEGORY, TM_ADDBY_MATERIAL }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class Pipe : MEPCurve { }
    public partial class FlexPipe : MEPCurve { }
    public partial class PipeType : MEPCurveType { }
    public partial class PipingSystem : MEPSystem { }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType { UndefinedSystemType, SupplyAir, ReturnAir, ExhaustAir, OtherAir, Fitting, Global }

    public partial class Duct : MEPCurve { }
    public partial class FlexDuct : MEPCurve { }
    public partial class DuctType : MEPCurveType { }

    public partial class MechanicalSystem : MEPSystem
    {
        public DuctSystemType SystemType { get; internal set; }
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public partial class CableTray : MEPCurve { }
    public partial class Conduit : MEPCurve { }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        /// <summary>
        /// All three build the same fitting here; in Revit each makes its own kind, taken from the
        /// routing preferences.
        /// </summary>
        public FamilyInstance NewElbowFitting(Connector connector1, Connector connector2) => NewFitting(connector1, connector2);
        public FamilyInstance NewUnionFitting(Connector connector1, Connector connector2) => NewFitting(connector1, connector2);
        public FamilyInstance NewTransitionFitting(Connector connector1, Connector connector2) => NewFitting(connector1, connector2);

        /// <summary>A fitting at the first connector, connected to both; the curves are not trimmed.</summary>
        private FamilyInstance NewFitting(Connector connector1, Connector connector2)
        {
            if (connector1 == null || connector2 == null || connector1.Owner.Id == connector2.Owner.Id)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The connectors cannot be joined by a fitting.");
            }
            var fitting = new FamilyInstance
            {
                Category = Categories.Get(connector1.Domain == Domain.DomainHvac ? BuiltInCategory.OST_DuctFitting : BuiltInCategory.OST_PipeFitting),
                LevelId = connector1.Owner.LevelId
            };
            fitting.Location = new LocationPoint(fitting, connector1.Origin);
            Owner.AddNew(fitting);
            fitting.SetFittingConnectors(new[] { connector1, connector2 });
            return fitting;
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>The stand-in keeps nothing to update.</summary>
        public void Regenerate() { }
    }
}
