// A stand-in for Revit's API, written for this project's callers: command availability, expanded dialog text and conversions between view and model coordinates for 001_CalreRen's core.
using Autodesk.Revit.DB;
using System.Collections.Generic;
using View = Autodesk.Revit.DB.View;

namespace Autodesk.Revit.UI
{
    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }
}

namespace Autodesk.Revit.UI
{
    public partial class TaskDialog
    {
        /// <summary>The text shown when the dialog is expanded.</summary>
        public string ExpandedContent { get; set; }
    }

    public partial class UIView
    {
        /// <summary>The UI view knows only its view's id: its region is the stand-in's default crop box.</summary>
        private static BoundingBoxXYZ Region => new View().CropBox;


        /// <summary>Model to view coordinates through the view's crop transform.</summary>
        public XYZ GetViewCoordFromModelCoord(XYZ model)
        {
            var t = Region.Transform;
            var d = model - t.Origin;
            return new XYZ(d.DotProduct(t.BasisX), d.DotProduct(t.BasisY), d.DotProduct(t.BasisZ));
        }

        /// <summary>View to model coordinates through the view's crop transform.</summary>
        public XYZ GetModelCoordFromViewCoord(XYZ view) => Region.Transform.OfPoint(view);
    }
}
