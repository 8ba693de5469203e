// A stand-in for Revit's API, written for this project's callers: posting a family type for the user to place; the stand-in's user places it at each point the host queued.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        /// <summary>Places one instance of the type at each queued point, each in its own committed transaction, as the user's clicks would; the instance starts with a copy of the type's parameters, as the stand-in's NewFamilyInstance does.</summary>
        public void PostRequestForElementTypePlacement(ElementType elementType)
        {
            foreach (var point in Autodesk.Revit.UI.Selection.Selection.TakeQueuedPoints())
            {
                using (var t = new Transaction(Document, "Place " + elementType.Name))
                {
                    t.Start();
                    var instance = new FamilyInstance { Category = elementType.Category, TypeIdValue = elementType.Id, LevelId = Document.ActiveView?.LevelId ?? ElementId.InvalidElementId };
                    instance.SetNameSilently(elementType.Name);
                    instance.Location = new LocationPoint(instance, point);
                    Document.AddNew(instance);
                    elementType.CopyParametersTo(instance);
                    t.Commit();
                }
            }
        }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    using Autodesk.Revit.DB;

    public partial class Selection
    {
        internal static List<XYZ> TakeQueuedPoints()
        {
            var taken = new List<XYZ>(points);
            points.Clear();
            return taken;
        }
    }
}
