/*
 * Holds private references to a Revit document and a linked DWG helper, both starting as null.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows;
using System.Windows.Forms;

namespace TorroTix
{
    public class PipeFireModel
    {
        private Document m_doc = null;
        private LinkedDwgHelper m_linkdwgHelper = null;
    }
}
