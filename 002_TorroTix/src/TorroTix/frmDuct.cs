/*
 * Gives the duct form its document from the Revit application and refreshes its lists.
 */
using System.Linq;
using Autodesk.Revit.DB;

namespace TorroTix
{
    /// <summary>
    /// 模态的 CAD 风管窗体。
    /// </summary>
    public class frmDuct : FormDuct
    {
        public frmDuct()
        {
            Name = "frmDuct";
        }

        public Autodesk.Revit.ApplicationServices.Application UpApplication
        {
            set
            {
                // Picks the first open project document that is neither a family nor a link; null
                // if none.
                m_doc = value.Documents.Cast<Document>().FirstOrDefault(d => !d.IsFamilyDocument && !d.IsLinked);
                RefreshLB();
            }
        }
    }
}
