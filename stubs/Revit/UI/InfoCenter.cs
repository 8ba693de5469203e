// A stand-in for Revit's API, written for this project's callers: the AdWindows InfoCenter namespace, which FamilyExplorer's login form imports without using any of it.
namespace Autodesk.Internal.InfoCenter
{
    /// <summary>Named by a using line only.</summary>
    public partial class ResultItem { }
}
