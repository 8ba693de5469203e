namespace CaculateNetheight.Trusteeship
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.UI.Events;
    using Autodesk.Revit.UI;
    using DB = Autodesk.Revit.DB;
    using UI = Autodesk.Revit.UI;
    using System.Windows.Media.Media3D;
    using Document = Autodesk.Revit.DB.Document;
    using Autodesk.Revit.DB.ExtensibleStorage;

    public static partial class UnitChange
    {
    }
}
