/*
 * Resolves duplicate type names during element copying by keeping the destination document's
 * existing types.
 */
using Autodesk.Revit.DB;

namespace SplitAndExport
{
    class CopyEventHandler : IDuplicateTypeNamesHandler
    {
        public DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args)
        {
            return DuplicateTypeAction.UseDestinationTypes;
        }
    }
}
