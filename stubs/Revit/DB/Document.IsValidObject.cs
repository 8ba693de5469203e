// A stand-in for Revit's API, written for this project's callers: whether a document is still open, which ClashDetection.CancelDocumentChanged asks.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>The stand-in's documents stay open while the add-in runs.</summary>
        public bool IsValidObject => true;
    }
}
