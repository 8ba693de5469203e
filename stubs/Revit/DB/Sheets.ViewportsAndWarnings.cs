// A stand-in for Revit's API, written for this project's callers: sheet numbers, viewports, image views, and the failure calls of the warning handlers.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class ViewSheet
    {
        /// <summary>The model file makes sheets through this.</summary>
        internal ViewSheet() { ViewType = ViewType.DrawingSheet; }

        /// <summary>The model file gives it as the parameter "Sheet Number".</summary>
        public string SheetNumber => LookupParameter("Sheet Number")?.AsString() ?? "";
    }

    /// <summary>A view placed on a sheet; the model file gives the placed view's id as the parameter "ViewId".</summary>
    public partial class Viewport : Element
    {
        public ElementId ViewId => new ElementId(LookupParameter("ViewId")?.AsInteger() ?? -1);
    }

    public partial class ImageView : View { }

    public partial class FailureMessageAccessor
    {
        /// <summary>The stand-in's failures carry no resolutions.</summary>
        public int GetNumberOfResolutions() => 0;
        public IList<FailureResolutionType> GetResolutionTypes() => new List<FailureResolutionType>();
    }

    public partial class FailuresAccessor
    {
        public bool IsPendingTransactionRolledBack { get; private set; }
        /// <summary>Dismisses a warning: it leaves the list of messages.</summary>
        public void RejectFailure(FailureMessageAccessor failure) { GetFailureMessages().Remove(failure); }
        public void RollBackPendingTransaction() { IsPendingTransactionRolledBack = true; }
    }
}
