// A stand-in for Revit's API, written for this project's callers: view direction, sketch planes and plan view ranges.
namespace Autodesk.Revit.DB
{
    public partial class View
    {
        public XYZ ViewDirection { get; internal set; } = XYZ.BasisZ;
        public XYZ Origin { get; internal set; } = XYZ.Zero;
        private SketchPlane sketchPlane;
        public SketchPlane SketchPlane
        {
            get => sketchPlane;
            set { Document?.EnsureTransaction(); sketchPlane = value; Document?.MarkModified(Id); }
        }
        public bool AreAnalyticalModelCategoriesHidden { get; set; }
    }

    public partial class SketchPlane : Element
    {
        public Plane GetPlane() => plane;
        private Plane plane;

        public static SketchPlane Create(Document document, Plane plane)
        {
            var sketchPlane = new SketchPlane { plane = plane };
            document.AddNew(sketchPlane);
            return sketchPlane;
        }
    }

    public enum PlanViewPlane { TopClipPlane, CutPlane, BottomClipPlane, UnderlayBottom, ViewDepthPlane }

    /// <summary>A plan's view range: each plane is a level and an offset; all on the plan's level, the cut plane 4 ft up, as a new plan has.</summary>
    public partial class PlanViewRange
    {
        private readonly ElementId levelId;
        internal PlanViewRange(ElementId levelId) { this.levelId = levelId; }
        public ElementId GetLevelId(PlanViewPlane plane) => levelId;
        public double GetOffset(PlanViewPlane plane) => plane == PlanViewPlane.CutPlane ? 4.0 : plane == PlanViewPlane.TopClipPlane ? 7.5 : 0.0;
    }

    public partial class ViewPlan
    {
        public PlanViewRange GetViewRange() => new PlanViewRange(LevelId);
    }
}
