using System.Windows.Forms;
using CalreRen;
using Autodesk.Revit.DB;
using BIM.Net.Win32API;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI.Selection;

namespace MiviRel
{
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    public partial class CommandHoleCheck : IExternalCommand
    {
    }
}
