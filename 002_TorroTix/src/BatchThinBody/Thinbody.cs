/*
 * Starts the batch tool by building one shared data object, hooking an external event to a handler
 * that holds that object, and opening the window on the active project's folder.
 */
namespace BatchThinBody
{
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    [Transaction(TransactionMode.Manual)]
    public partial class Thinbody : IExternalCommand
    {
        private ThinbodyData data;
        private List<string> fstr;

        /// <summary>
        /// 打开批量细化窗口：列出当前项目所在文件夹下的 .rvt 文件；窗口中的“开始”通过外部事件逐个细化所选文件。
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            data = new ThinbodyData();
            data.uidoc = uidoc;
            data.uiapp = uiapp;
            data.externalEvent = ExternalEvent.Create(new ThinbodyExcute(data));
            data.from = new ThinBodyFrom(uidoc, uiapp, Path.GetDirectoryName(uidoc.Document.PathName));
            data.from.data = data;
            // Show is modeless, so Execute returns at once while the window stays open, and the
            // work on the files runs later inside the event handler.
            data.from.Show();
            return Result.Succeeded;
        }
    }
}
