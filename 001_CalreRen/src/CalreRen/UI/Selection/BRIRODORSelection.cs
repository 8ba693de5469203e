/*
 * Declares a selection class whose only member is a private static int field set to zero.
 */
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace CalreRen.UI.Selection
{
    public class BrirodorSelection
    {
        private static int finishPickObjectWay = 0;
    }


}
