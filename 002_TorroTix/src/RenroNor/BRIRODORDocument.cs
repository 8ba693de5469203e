using Autodesk.Revit.DB;

namespace RenroNor
{
    /// <summary>
    /// A document offered in the document list, and whether it is chosen.
    /// </summary>
    public class BRIRODORDocument
    {
        public BRIRODORDocument(Document document)
        {
            Document = document;
            Title = document.Title;
        }

        public Document Document { get; }
        public string Title { get; }
        public bool IsSelected { get; set; }
    }
}
