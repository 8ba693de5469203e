// A stand-in for Revit's API, written for this project's callers: a stairs edit scope, straight runs, sketched landings and railings on stairs (two-run stairs).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class StairsEditScope : IDisposable
    {
        private readonly Document document;
        private Transaction transaction;

        public StairsEditScope(Document document, string transactionName) { this.document = document; }

        /// <summary>Makes a new stairs element between the two levels, in its own transaction, and returns its id.</summary>
        public ElementId Start(ElementId baseLevelId, ElementId topLevelId)
        {
            transaction = new Transaction(document, "Stairs");
            transaction.Start();
            var stairs = new Architecture.Stairs { LevelId = baseLevelId, TopLevelId = topLevelId };
            document.AddNew(stairs);
            transaction.Commit();
            transaction = null;
            return stairs.Id;
        }

        public TransactionStatus Commit(IFailuresPreprocessor failuresPreprocessor) => TransactionStatus.Committed;
        public void Dispose() { }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public enum StairsRunJustification { Left, Center, Right, LeftExterior, RightExterior }

    public partial class Stairs
    {
        internal ElementId TopLevelId = ElementId.InvalidElementId;
    }

    public partial class StairsRun
    {
        /// <summary>A straight run along the path line; its location is that line.</summary>
        public static StairsRun CreateStraightRun(Document document, ElementId stairsId, Line locationPath, StairsRunJustification justification)
        {
            var run = new StairsRun { StairsId = stairsId };
            run.Location = new LocationCurve(run, locationPath);
            document.AddNew(run);
            return run;
        }
    }

    public partial class StairsLanding
    {
        /// <summary>A landing from its outline at the height above the stairs' base; its location is the outline's first curve.</summary>
        public static StairsLanding CreateSketchedLanding(Document document, ElementId stairsId, CurveLoop curveLoop, double baseElevation)
        {
            var landing = new StairsLanding { StairsId = stairsId, BaseElevation = baseElevation };
            foreach (Curve c in curveLoop)
            {
                landing.Location = new LocationCurve(landing, c);
                break;
            }
            document.AddNew(landing);
            return landing;
        }

        public double BaseElevation { get; internal set; }
    }

    public partial class Railing : Element
    {
        public ElementId HostId { get; set; } = ElementId.InvalidElementId;
    }
}
