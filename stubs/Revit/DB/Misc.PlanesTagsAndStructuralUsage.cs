// A stand-in for Revit's API, written for this project's callers: planes from two axes, category types, tags with a tag type, closing view windows, structural usage and material of walls and columns, posting a command from the application object.
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public partial class Plane
    {
        private Plane(XYZ origin, XYZ basisX, XYZ basisY)
        {
            Origin = origin;
            XVec = basisX.Normalize();
            YVec = basisY.Normalize();
            Normal = XVec.CrossProduct(YVec).Normalize();
        }

        public static Plane CreateByOriginAndBasis(XYZ origin, XYZ basisX, XYZ basisY) => new Plane(origin, basisX, basisY);
    }

    public partial class IndependentTag
    {
        public static IndependentTag Create(Document document, ElementId symbolId, ElementId ownerViewId, Reference reference, bool addLeader, TagOrientation orientation, XYZ point)
        {
            var tag = Create(document, ownerViewId, reference, addLeader, TagMode.TM_ADDBY_CATEGORY, orientation, point);
            tag.TypeIdValue = symbolId;
            return tag;
        }
    }

    public enum CategoryType { Invalid, Model, Annotation, Internal, AnalyticalModel }

    public partial class Category
    {
        /// <summary>Tags, dimensions, text, levels, grids and views are annotation; every other category is model.</summary>
        public CategoryType CategoryType
        {
            get
            {
                var name = ((BuiltInCategory)Id.IntegerValue).ToString();
                return name.EndsWith("Tags") || name == "OST_Dimensions" || name == "OST_TextNotes" || name == "OST_Levels" || name == "OST_Grids" || name == "OST_Views"
                    ? CategoryType.Annotation : CategoryType.Model;
            }
        }
    }

    public partial class Wall
    {
        public StructuralWallUsage StructuralUsage { get; set; } = StructuralWallUsage.NonBearing;
    }

    public partial class FamilyInstance
    {
        public StructuralMaterialType StructuralMaterialType { get; internal set; } = StructuralMaterialType.Undefined;
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralWallUsage { NonBearing, Bearing, Shear, Combined }
    public enum StructuralMaterialType { Undefined, Steel, Concrete, PrecastConcrete, Wood, Other, Aluminum }
}

namespace Autodesk.Revit.ApplicationServices
{
    using System.Collections.Generic;
    using Autodesk.Revit.UI;

    public partial class Application
    {
        /// <summary>The commands posted, in order; the stand-in runs none.</summary>
        internal readonly List<RevitCommandId> PostedCommands = new List<RevitCommandId>();
        public void PostCommand(RevitCommandId commandId) { PostedCommands.Add(commandId); }
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIView
    {
        /// <summary>Closes the view's window; the stand-in has no windows, so no model state changes.</summary>
        public bool Close() => true;
    }
}
