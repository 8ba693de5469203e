/*
 * Declares an external command class marked for manual transactions and regeneration, journaling
 * no command data.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace BRABETRA
{
    [Journaling(JournalingMode.NoCommandData)]
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class BlockGenFamily : IExternalCommand
    {
    }
}
