// A stand-in for Revit's API, written for this project's callers: View.Title, Pipe/Duct/CableTray/Conduit/Wire.Create, Sweep, WireType (TorroTix's MEP dialogs).
using System.Collections.Generic;
namespace Autodesk.Revit.DB
{
    public partial class View
    {
        /// <summary>The title shown in the project browser: here the view's name.</summary>
        public string Title => Name;
    }
}

namespace Autodesk.Revit.DB
{
    internal static class MepCurveCreation
    {
        /// <summary>A straight MEP curve of the given type on the level, added to the document.</summary>
        internal static T Add<T>(Document document, T curve, ElementId typeId, ElementId levelId, BuiltInCategory category, XYZ start, XYZ end) where T : Element
        {
            curve.TypeIdValue = typeId ?? ElementId.InvalidElementId;
            curve.LevelId = levelId ?? ElementId.InvalidElementId;
            curve.Category = Categories.Get(category);
            curve.Location = new LocationCurve(curve, Line.CreateBound(start, end));
            document.AddNew(curve);
            return curve;
        }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class Pipe
    {
        public static Pipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
            => MepCurveCreation.Add(document, new Pipe(), pipeTypeId, levelId, BuiltInCategory.OST_PipeCurves, startPoint, endPoint).KeepSystemType(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM, systemTypeId);
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Duct
    {
        public static Duct Create(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
            => MepCurveCreation.Add(document, new Duct(), ductTypeId, levelId, BuiltInCategory.OST_DuctCurves, startPoint, endPoint).KeepSystemType(BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM, systemTypeId);
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public partial class CableTray
    {
        public static CableTray Create(Document document, ElementId cableTrayType, XYZ startPoint, XYZ endPoint, ElementId levelId)
            => MepCurveCreation.Add(document, new CableTray(), cableTrayType, levelId, BuiltInCategory.OST_CableTray, startPoint, endPoint);
    }

    public partial class CableTrayType : MEPCurveType { }
}

namespace Autodesk.Revit.DB.Electrical
{
    public partial class Conduit
    {
        public static Conduit Create(Document document, ElementId conduitType, XYZ startPoint, XYZ endPoint, ElementId levelId)
            => MepCurveCreation.Add(document, new Conduit(), conduitType, levelId, BuiltInCategory.OST_Conduit, startPoint, endPoint);
    }

    public partial class ConduitType : MEPCurveType { }
}

namespace Autodesk.Revit.DB
{
    /// <summary>A swept solid of a family document (TorroTix's pipe segments keep one).</summary>
    public partial class Sweep : Element { }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum WiringType { Arc, Chamfer }

    public partial class WireType : ElementType { }

    /// <summary>An electrical wire drawn in a view through its vertices.</summary>
    public partial class Wire : Element
    {
        public WiringType WiringType { get; private set; }

        public IList<XYZ> Vertices { get; private set; }

        public static Wire Create(Document document, ElementId wireTypeId, ElementId viewId, WiringType wiringType, IList<XYZ> vertexPoints, Connector startConnectorTo, Connector endConnectorTo)
        {
            var wire = new Wire { WiringType = wiringType, Vertices = new List<XYZ>(vertexPoints) };
            wire.TypeIdValue = wireTypeId;
            wire.Location = new LocationCurve(wire, Line.CreateBound(vertexPoints[0], vertexPoints[vertexPoints.Count - 1]));
            document.AddNew(wire);
            return wire;
        }
    }
}

namespace Autodesk.Revit.DB
{
    /// <summary>Options of a DWG link.</summary>
    public partial class DWGImportOptions
    {
        public bool ThisViewOnly { get; set; }
    }

    public partial class Document
    {
        /// <summary>Links a DWG file: a CAD link type named after the file and its instance, owned by the view when it is for this view only (no drawing is read, so it holds no lines).</summary>
        public bool Link(string file, DWGImportOptions options, View pDBView, out ElementId elementId)
        {
            var type = new CADLinkType { Name = System.IO.Path.GetFileName(file) };
            AddNew(type);
            var inst = new ImportInstance { Name = type.Name, Category = Categories.Get(BuiltInCategory.OST_ImportObjectStyles), LinkPath = file };
            inst.TypeIdValue = type.Id;
            AddNew(inst);
            if (options.ThisViewOnly) inst.AddParameter("OwnerViewId", pDBView.Id.IntegerValue);
            elementId = inst.Id;
            return true;
        }
    }
}
