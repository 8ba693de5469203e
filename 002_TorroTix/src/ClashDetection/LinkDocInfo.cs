/*
 * Holds a Document together with a Transform as one record.
 */
using Autodesk.Revit.DB;

namespace ClashDetection
{
    internal class LinkDocInfo
    {
        public Document doc { get; set; }

        public Transform trans { get; set; }  
    }
}
