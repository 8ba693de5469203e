// A stand-in for Revit's API, written for this project's callers: colours, graphic overrides, view filters, view family types, browser organisation, transaction groups, floor boxes and failure resolution.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; IsValid = true; }
        private Color() { }
        /// <summary>The colour an override has when none is set.</summary>
        public static Color InvalidColorValue => new Color();
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public bool IsValid { get; }
    }

    public partial class OverrideGraphicSettings
    {
        public Color ProjectionLineColor { get; private set; } = Color.InvalidColorValue;
        public Color SurfaceForegroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public Color SurfaceBackgroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public ElementId SurfaceForegroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public ElementId SurfaceBackgroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public int Transparency { get; private set; }

        public OverrideGraphicSettings SetProjectionLineColor(Color color) { ProjectionLineColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternColor(Color color) { SurfaceForegroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceBackgroundPatternColor(Color color) { SurfaceBackgroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternId(ElementId id) { SurfaceForegroundPatternId = id; return this; }
        public OverrideGraphicSettings SetSurfaceBackgroundPatternId(ElementId id) { SurfaceBackgroundPatternId = id; return this; }

        /// <summary>0 (opaque) to 100.</summary>
        public OverrideGraphicSettings SetSurfaceTransparency(int transparency)
        {
            if (transparency < 0 || transparency > 100)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentOutOfRangeException("transparency", "The transparency must be between 0 and 100.");
            }
            Transparency = transparency;
            return this;
        }
    }

    public partial class FillPatternElement : Element { }

    public partial class FilterElement : Element { }

    public partial class ParameterFilterElement : FilterElement { }

    public partial class ViewFamilyType : ElementType { }

    public partial class View
    {
        private readonly List<ElementId> filterIds = new List<ElementId>();
        private readonly Dictionary<ElementId, bool> filterVisibility = new Dictionary<ElementId, bool>();
        private readonly Dictionary<ElementId, OverrideGraphicSettings> filterOverrides = new Dictionary<ElementId, OverrideGraphicSettings>();

        /// <summary>Schedules, sheets, browsers and reports take no graphic overrides.</summary>
        public bool AreGraphicsOverridesAllowed()
            => !(ViewType == ViewType.Schedule || ViewType == ViewType.DrawingSheet || ViewType == ViewType.ProjectBrowser
                || ViewType == ViewType.SystemBrowser || ViewType == ViewType.Report || ViewType == ViewType.Internal || ViewType == ViewType.Undefined);

        public ICollection<ElementId> GetFilters() { CheckOverridesAllowed(); return filterIds.ToList(); }
        public bool IsFilterApplied(ElementId filterElementId) => filterIds.Contains(filterElementId);

        public void AddFilter(ElementId filterElementId)
        {
            CheckOverridesAllowed();
            Document.EnsureTransaction();
            if (!(Document.GetElement(filterElementId) is FilterElement) || filterIds.Contains(filterElementId))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The filter is not a filter element or is already applied to the view.");
            }
            filterIds.Add(filterElementId);
            filterVisibility[filterElementId] = true;
            filterOverrides[filterElementId] = new OverrideGraphicSettings();
            Document.MarkModified(Id);
        }

        public void RemoveFilter(ElementId filterElementId)
        {
            CheckApplied(filterElementId);
            Document.EnsureTransaction();
            filterIds.Remove(filterElementId);
            Document.MarkModified(Id);
        }

        public bool GetFilterVisibility(ElementId filterElementId) { CheckApplied(filterElementId); return filterVisibility[filterElementId]; }
        public OverrideGraphicSettings GetFilterOverrides(ElementId filterElementId) { CheckApplied(filterElementId); return filterOverrides[filterElementId]; }

        public void SetFilterVisibility(ElementId filterElementId, bool visibility)
        {
            CheckApplied(filterElementId);
            Document.EnsureTransaction();
            filterVisibility[filterElementId] = visibility;
            Document.MarkModified(Id);
        }

        public void SetFilterOverrides(ElementId filterElementId, OverrideGraphicSettings overrideGraphicSettings)
        {
            CheckApplied(filterElementId);
            Document.EnsureTransaction();
            filterOverrides[filterElementId] = overrideGraphicSettings;
            Document.MarkModified(Id);
        }

        private void CheckOverridesAllowed()
        {
            if (!AreGraphicsOverridesAllowed())
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The view does not allow graphic overrides.");
            }
        }

        private void CheckApplied(ElementId filterElementId)
        {
            CheckOverridesAllowed();
            if (!filterIds.Contains(filterElementId))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The filter is not applied to the view.");
            }
        }
    }

    public partial class FolderItemInfo
    {
        internal FolderItemInfo(ElementId elementId, string name) { ElementId = elementId; Name = name; }
        public ElementId ElementId { get; }
        public string Name { get; }
    }

    /// <summary>The project browser's view organisation: the stand-in's groups views by their level (a view with none is in no folder).</summary>
    public partial class BrowserOrganization
    {
        private Document document;
        public static BrowserOrganization GetCurrentBrowserOrganizationForViews(Document document) => new BrowserOrganization { document = document };

        /// <summary>The folders the view is in: the grouping parameter's id and the folder's name.</summary>
        public IList<FolderItemInfo> GetFolderItems(ElementId elementId)
        {
            var level = (document.GetElement(elementId) as View)?.GenLevel;
            return level == null ? new List<FolderItemInfo>() : new List<FolderItemInfo> { new FolderItemInfo(new ElementId((int)BuiltInParameter.PLAN_VIEW_LEVEL), level.Name) };
        }
    }

    public partial class TransactionGroup : IDisposable
    {
        /// <summary>
        /// The document argument is ignored and nothing is grouped: Start, Assimilate, Commit and
        /// RollBack only set Status. RollBack therefore undoes none of the changes made since
        /// Start, unlike Revit, where it rolls back every transaction inside the group.
        /// </summary>
        public TransactionGroup(Document document) { }
        public TransactionGroup(Document document, string name) { Name = name; }
        public string Name { get; set; }
        public TransactionStatus Status { get; private set; } = TransactionStatus.Uninitialized;
        public TransactionStatus Start() { Status = TransactionStatus.Started; return Status; }
        public TransactionStatus Start(string name) { Name = name; return Start(); }
        public TransactionStatus Assimilate() { Status = TransactionStatus.Committed; return Status; }
        public TransactionStatus Commit() { Status = TransactionStatus.Committed; return Status; }
        public TransactionStatus RollBack() { Status = TransactionStatus.RolledBack; return Status; }
        public bool HasStarted() => Status == TransactionStatus.Started;
        public void Dispose() { if (Status == TransactionStatus.Started) RollBack(); }
    }

    public partial class Floor
    {
        /// <summary>A floor's box: the model file gives it as the two opposite corners of its location line (start: bottom corner, end: top corner).</summary>
        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            // The view argument is ignored, unlike Revit, which gives the box of the element as it
            // shows in the given view. A floor whose location is not a curve gets null here.
            if (!(Location is LocationCurve lc)) return null;
            var a = lc.Curve.GetEndPoint(0);
            var b = lc.Curve.GetEndPoint(1);
            return new BoundingBoxXYZ
            {
                Min = new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)),
                Max = new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z))
            };
        }
    }

    public partial class FailureMessageAccessor
    {
        /// <summary>The stand-in's failures carry no resolutions.</summary>
        public bool HasResolutions() => false;
    }

    public partial class FailuresAccessor
    {
        public void ResolveFailure(FailureMessageAccessor failure)
        {
            // This throws for every failure, which matches HasResolutions always giving false.
            // Revit throws here only for a failure that has no resolution, and otherwise resolves
            // it.
            throw new Autodesk.Revit.Exceptions.InvalidOperationException("The failure has no resolution.");
        }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public partial class ArgumentOutOfRangeException : ArgumentException
    {
        public ArgumentOutOfRangeException(string parameterName, string message) : base(message) { }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class FailureMessageAccessor
    {
        internal string DescriptionText { get; set; }
        public string GetDescriptionText() => DescriptionText ?? "";
    }
}
