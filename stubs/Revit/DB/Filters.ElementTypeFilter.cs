// A stand-in for Revit's API, written for this project's callers: the element-type filter that BrirodorDocumentExtend.GetAllElements combines.
namespace Autodesk.Revit.DB
{
    public partial class ElementIsElementTypeFilter : ElementFilter
    {
        private readonly bool inverted;
        public ElementIsElementTypeFilter(bool inverted) { this.inverted = inverted; }
        internal override bool Passes(Element element) => (element is ElementType) != inverted;
    }
}
