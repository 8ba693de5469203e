/*
 * Sets the pipe-support form up from the Revit application: it picks the project document, creates
 * the external-event wrapper and refreshes the lists.
 */
using System.Linq;
using Autodesk.Revit.DB;

namespace TorroTix
{
    /// <summary>
    /// 管支吊架窗体：命令打开的对话框，文档取自 Revit 应用，按钮的模型操作经外部事件执行。
    /// </summary>
    public class frmPipeFire : FormPipeFire
    {
        public frmPipeFire()
        {
            Name = "frmPipeFire";
        }

        public Autodesk.Revit.ApplicationServices.Application UpApplication
        {
            set
            {
                ActiveDoc = value.Documents.Cast<Document>().FirstOrDefault(d => !d.IsFamilyDocument && !d.IsLinked);
                // Each assignment creates a new wrapper, and with it a new external event.
                ModalLessEventWrap = new ModalLessEventWrap(this);
                RefreshLB();
            }
        }
    }
}
