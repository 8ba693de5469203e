// A stand-in for Revit's API, written for this project's callers: element overrides and templates on views, 3D views and their family types, fill patterns, exclusion filters, imports, direct shapes, clouds and curve elements, filtered change ids, view zoom.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class OverrideGraphicSettings
    {
        public Color CutForegroundPatternColor { get; private set; } = Color.InvalidColorValue;
        public OverrideGraphicSettings SetCutForegroundPatternColor(Color color) { CutForegroundPatternColor = color; return this; }
    }

    public partial class View
    {
        private readonly Dictionary<ElementId, OverrideGraphicSettings> elementOverrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        private ElementId viewTemplateId = ElementId.InvalidElementId;

        /// <summary>The graphic overrides of one element in this view; a new, empty settings object when none is set.</summary>
        public OverrideGraphicSettings GetElementOverrides(ElementId elementId)
            => elementOverrides.TryGetValue(elementId, out var settings) ? settings : new OverrideGraphicSettings();

        public void SetElementOverrides(ElementId elementId, OverrideGraphicSettings overrideGraphicSettings)
        {
            CheckOverridesAllowed();
            Document.EnsureTransaction();
            elementOverrides[elementId] = overrideGraphicSettings;
            Document.MarkModified(Id);
        }

        public ElementId ViewTemplateId
        {
            get => viewTemplateId;
            set { Document.EnsureTransaction(); viewTemplateId = value; Document.MarkModified(Id); }
        }

        /// <summary>Copies the template's settings once: here its scale and its element overrides.</summary>
        public void ApplyViewTemplateParameters(View viewTemplate)
        {
            if (viewTemplate == null)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The view template is null.");
            }
            Document.EnsureTransaction();
            Scale = viewTemplate.Scale;
            foreach (var pair in viewTemplate.elementOverrides) elementOverrides[pair.Key] = pair.Value;
            Document.MarkModified(Id);
        }
    }

    public partial class View3D
    {
        /// <summary>A new isometric 3D view of the given 3D view family type.</summary>
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            if (!(document.GetElement(viewFamilyTypeId) is ViewFamilyType type) || type.ViewFamily != ViewFamily.ThreeDimensional)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The view family type is not a 3D view type.");
            }
            var view = new View3D { ViewType = ViewType.ThreeD, Category = Categories.Get(BuiltInCategory.OST_Views), TypeIdValue = viewFamilyTypeId };
            document.AddNew(view);
            view.SetNameSilently("{3D} " + view.Id.IntegerValue);
            return view;
        }
    }

    public enum ViewFamily
    {
        Invalid, ThreeDimensional, Walkthrough, ImageView, Schedule, CostReport, LoadsReport, PressureLossReport,
        PanelSchedule, GraphicalColumnSchedule, StructuralPlanAreaCalculation, Sheet, FloorPlan, CeilingPlan,
        AreaPlan, StructuralPlan, Section, Elevation, Detail, Legend, Drafting
    }

    public partial class ViewFamilyType
    {
        /// <summary>The model file gives it as the type's "ViewFamily" parameter (a ViewFamily name).</summary>
        public ViewFamily ViewFamily
            => Enum.TryParse(LookupParameter("ViewFamily")?.AsString() ?? "", out ViewFamily family) ? family : ViewFamily.Invalid;
    }

    public partial class FillPattern
    {
        internal FillPattern(bool isSolidFill) { IsSolidFill = isSolidFill; }
        public bool IsSolidFill { get; }
    }

    public partial class FillPatternElement
    {
        /// <summary>Revit's solid fill pattern is the one named "&lt;Solid fill&gt;" (in the Chinese build "&lt;实体填充&gt;").</summary>
        public FillPattern GetFillPattern() => new FillPattern(Name == "<Solid fill>" || Name == "<实体填充>");
    }

    public partial class ExclusionFilter : ElementFilter
    {
        private readonly HashSet<ElementId> excluded;
        public ExclusionFilter(ICollection<ElementId> idsToExclude) { excluded = new HashSet<ElementId>(idsToExclude); }
        internal override bool Passes(Element element) => !excluded.Contains(element.Id);
    }

    public partial class RevisionCloud : Element { }
}

namespace Autodesk.Revit.DB.Events
{
    public partial class DocumentChangedEventArgs
    {
        /// <summary>The added elements that pass the filter.</summary>
        public ICollection<ElementId> GetAddedElementIds(ElementFilter filter)
            => GetAddedElementIds().Where(id => Document.GetElement(id) is Element e && filter.Passes(e)).ToList();
    }
}

namespace Autodesk.Revit.UI
{
    using Autodesk.Revit.DB;

    public partial class UIView
    {
        /// <summary>The stand-in draws nothing: zooming changes no model state.</summary>
        public void ZoomAndCenterRectangle(XYZ viewCorner1, XYZ viewCorner2) { }
        public void ZoomToFit() { }
    }

    public partial class UIApplication
    {
        /// <summary>The commands posted, in order; Revit runs each once the API call returns, the stand-in runs none.</summary>
        internal readonly List<RevitCommandId> PostedCommands = new List<RevitCommandId>();
        public void PostCommand(RevitCommandId commandId) { PostedCommands.Add(commandId); }
    }
}
