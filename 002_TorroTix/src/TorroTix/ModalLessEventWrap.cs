/*
 * Wraps one Revit ExternalEvent and its handler so a modeless form can give Revit an action to run
 * later. ExecuteStandBy stores the action, then raises the event. Execute(app) records the
 * application that CanLog checks. WriteLog appends lines to a temp log. Dispose releases the
 * event.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using BRIRODOR.BaseImpl;

namespace TorroTix
{
    /// <summary>
    /// 非模态窗体与 Revit 之间的外部事件包装：窗体的模型操作经外部事件在 Revit 空闲时执行。
    /// </summary>
    public partial class ModalLessEventWrap : IDisposable
    {
        private Form m_form;
        private EventImpl m_handler;
        private ExternalEvent m_event;
        private Autodesk.Revit.ApplicationServices.Application m_app;

        public ModalLessEventWrap()
        {
            m_handler = new EventImpl();
            // Handler and event are paired once per wrapper; every Raise reuses this same handler.
            m_event = ExternalEvent.Create(m_handler);
        }

        public ModalLessEventWrap(Form form)
            : this()
        {
            m_form = form;
        }

        /// <summary>
        /// 启动：记下 Revit 应用，之后的日志写到它的名下。
        /// </summary>
        public void Execute(Autodesk.Revit.ApplicationServices.Application app)
        {
            m_app = app;
        }

        /// <summary>
        /// 排队一个操作，Revit 空闲时执行。
        /// </summary>
        public void ExecuteStandBy(Action<UIApplication> action)
        {
            if (m_event == null)
            {
                return;
            }
            // The action is stored before Raise so the handler already holds it when Revit calls
            // back.
            m_handler.SetAction(action);
            m_event.Raise();
        }

        /// <summary>
        /// 启动后才写日志。
        /// </summary>
        public bool CanLog()
        {
            return m_app != null;
        }

        public string LogFile => Path.Combine(Path.GetTempPath(), "BRIRODOR", "ModelLess.log");

        public void WriteLog(string module, string file, string method, Exception ex, Autodesk.Revit.ApplicationServices.Application app)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            // One tab-separated line per call: timestamp, the passed app's VersionName, module,
            // file, method and the exception message.
            File.AppendAllText(LogFile, string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), app.VersionName, module, file, method, ex.Message) + Environment.NewLine);
        }

        public void Dispose()
        {
            if (m_event != null)
            {
                m_event.Dispose();
                // Nulling the event makes a second Dispose do nothing, and makes later
                // ExecuteStandBy calls return without raising.
                m_event = null;
            }
            m_form = null;
        }
    }
}
