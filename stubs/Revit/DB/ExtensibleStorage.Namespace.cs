// A stand-in for Revit's API, written for this project's callers: the extensible-storage namespace, which some files import without using any of it; its schema holds nothing here.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public partial class Schema { }
}
