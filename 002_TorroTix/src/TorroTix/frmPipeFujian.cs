/*
 * Sets up the attachment form from the Revit application. It picks the first open project document
 * and creates the form's external-event wrapper, but does not refresh lists here.
 */
using System.Linq;
using Autodesk.Revit.DB;

namespace TorroTix
{
    /// <summary>
    /// 模态的管支吊架附件窗体。
    /// </summary>
    public class frmPipeFujian : FormPipeFujian
    {
        public frmPipeFujian()
        {
            Name = "frmPipeFujian";
        }

        public Autodesk.Revit.ApplicationServices.Application UpApplication
        {
            set
            {
                ActiveDoc = value.Documents.Cast<Document>().FirstOrDefault(d => !d.IsFamilyDocument && !d.IsLinked);
                ModalLessEventWrap = new ModalLessEventWrap(this);
            }
        }
    }
}
