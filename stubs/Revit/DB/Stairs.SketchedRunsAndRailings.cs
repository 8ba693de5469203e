// A stand-in for Revit's API, written for this project's callers: run elevations, sketched runs, railings along a path and the top rail of a railing type (winder and two-run stairs).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Architecture
{
    public partial class StairsRun
    {
        /// <summary>Heights of the run's bottom and top above the stairs' base.</summary>
        public double BaseElevation { get; set; }
        public double TopElevation { get; set; }

        /// <summary>The riser lines of a sketched run.</summary>
        internal List<Curve> Risers = new List<Curve>();

        /// <summary>A run sketched by its boundary, riser and path curves; its location is the path's first curve.</summary>
        public static StairsRun CreateSketchedRun(Document document, ElementId stairsId, double baseElevation, IList<Curve> boundaryCurves, IList<Curve> riserCurves, IList<Curve> stairsPath)
        {
            var run = new StairsRun { StairsId = stairsId, BaseElevation = baseElevation, Risers = riserCurves.ToList() };
            run.Location = new LocationCurve(run, stairsPath[0]);
            document.AddNew(run);
            return run;
        }
    }

    public partial class Railing
    {
        /// <summary>A railing of the type along the path on the level; its location is the path's first curve.</summary>
        public static Railing Create(Document document, CurveLoop curveLoop, ElementId railingTypeId, ElementId baseLevelId)
        {
            var railing = new Railing { LevelId = baseLevelId };
            railing.Location = new LocationCurve(railing, curveLoop.First());
            document.AddNew(railing);
            railing.ChangeTypeId(railingTypeId);
            return railing;
        }
    }

    public partial class RailingType
    {
        private ElementId topRailType = ElementId.InvalidElementId;
        private double topRailHeight;

        public ElementId TopRailType
        {
            get => topRailType;
            set { Document?.EnsureTransaction(); topRailType = value; Document?.MarkModified(Id); }
        }

        public double TopRailHeight
        {
            get => topRailHeight;
            set { Document?.EnsureTransaction(); topRailHeight = value; Document?.MarkModified(Id); }
        }
    }
}
