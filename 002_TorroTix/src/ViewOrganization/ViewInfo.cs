using Autodesk.Revit.DB;

namespace ViewOrganization
{
    /// <summary>
    /// Plain holder that pairs a view's element id with its name and view type name, all three set
    /// by the constructor.
    /// </summary>
    class ViewInfo
    {
        public ElementId ViewId { set; get; }
        public string ViewName { set; get; }
        public string ViewTypeName { set; get; }

        public ViewInfo(ElementId id, string viewName, string viewTypeName)
        {
            ViewId = id;
            ViewName = viewName;
            ViewTypeName = viewTypeName;
        }
    }
}
