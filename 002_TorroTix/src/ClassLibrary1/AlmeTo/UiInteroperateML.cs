using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Interop;
using Autodesk.Revit.DB;
using ExternalEvent = Autodesk.Revit.UI.ExternalEvent;

namespace ClassLibrary1.AlmeTo
{
    /// <summary>
    /// 窗口交互
    /// </summary>
    internal class UiInteroperateML
    {
        private long longTime;
        private long timeNow;

        /// <summary>
        /// 激活LoTer窗口用的
        /// </summary>
        /// <param name="bVk"></param>
        /// <param name="bScan"></param>
        /// <param name="dwFlags"></param>
        /// <param name="dwExtraInfo"></param>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern void keybd_event(
             Keys bVk,
             byte bScan,
             uint dwFlags,
             uint dwExtraInfo
             );

        /// <summary>
        /// 激活Revit窗口用的
        /// </summary>
        /// <param name="hwnd"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern IntPtr SetActiveWindow(
            IntPtr hwnd);    // window handle

        /// <summary>
        /// 与业务方法交换的值
        /// </summary>
        UiInteroperateMLData UiInteroperateMLData { get; set; }
    }

    /// <summary>
    /// 本类用与自定义窗口与rvt主业务流程交换值
    /// </summary>
    public class UiInteroperateMLData
    {
        /// <summary>
        /// 命令触发时传入的参数集合
        /// </summary>
        private ExternalCommandData commandData;
        /// <summary>
        /// UIApplication
        /// </summary>
        private UIApplication uiApp;
        /// <summary>
        /// Application
        /// </summary>
        private Autodesk.Revit.ApplicationServices.Application app;
        /// <summary>
        /// UIDocument
        /// </summary>
        private UIDocument uiDoc;
        /// <summary>
        /// Document
        /// </summary>
        private Document doc;

        /// <summary>
        /// 用于执行LOTER命令
        /// </summary>
        public ExternalEvent ExternalEvent { get; set; }

        /// <summary>
        /// 事务改变触发方法
        /// </summary>
        public Action<object, DocumentChangedEventArgs> DocumentChange { get; set; }

        /// <summary>
        /// 绘制模型线形
        /// </summary>
        public List<ElementId> ElemIds { get; set; }

        /// <summary>
        /// 两点绘制线的情况下
        /// </summary>
        public Line Line { get; set; }

        /// <summary>
        /// The chosen creation method. Read it together with Line for the two-point case and
        /// ElemIds for drawn model lines.
        /// </summary>
        public CreatMethod CreatMethod { get; set; }
        /// <summary>
        /// Form reference kept so values can pass between the window and the Revit-side handler. It
        /// is null until assigned.
        /// </summary>
        public FormTwoRun FormTwoRun { get; set; }
    }
}
