/*
 * Holds the state of a Windows Forms dialog built around a SourceGrid table, with export, report,
 * delete-row and refresh buttons, check boxes and Revit ExternalEvent handles; the static handles
 * are shared by every instance, the others belong to one form, and two user32 imports post window
 * messages and bring a window to the front.
 */
namespace ClashDetection
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;
    using System.ComponentModel;
    using SourceGrid;
    using System;
    using CalreRen.UI;
    using OfficeOpenXml;
    using Autodesk.Revit.Attributes;
    using SourceGrid.Cells;
    using Autodesk.Revit.DB.Architecture;
    using System.Runtime.InteropServices;

    public partial class UISoftGridForm : System.Windows.Forms.Form
    {
        public IntPtr mainWindowHandle;
        private BLLRowSoftSelectEventElement ClickGrid;
        private UIOptions options;
        private System.ComponentModel.IContainer components;
        public SourceGrid.Grid grid;
        private GroupBoxRound SoftReport;
        private System.Windows.Forms.Button softoutput;
        private System.Windows.Forms.Button softoutreport;
        private System.Windows.Forms.SaveFileDialog ExcelSaveFileDialog;
        private System.Windows.Forms.Button DeleteRow;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button buttonRefresh;
        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.CheckBox cb_box;
        public System.Windows.Forms.CheckBox checkBox2;
        public System.Windows.Forms.CheckBox cb_saveResult;
        public SoftCrashEvent sc { get; set; }
        public ExternalEvent SoftCrashEvetn { get; set; }       
        /// <summary>
        /// Static, so a value set through any instance is the one every other instance sees, and
        /// replacing it affects all open forms.
        /// </summary>
        public static ExternalEvent recoverViewExevent { get; set; }
        public static ExternalEvent Exevent { get; set; }
        public ExternalEvent teEvent { get; set; }
        public static ExternalEvent colorExevent { get; set; }
        public UIClashForm fatherform { get; set; }
        public System.Action aSoftDetect { get; set; }
        public int PositionRow { get; set; }
        public static ExternalEvent creatView { get; set; }
        public UIApplication uiApp { get; set; }
        public ExternalEvent doChang { get; set; }

        /// <summary>
        /// PostMessage queues the message for the target window's thread and returns at once
        /// without waiting for it to be handled; with SetLastError set, Marshal.GetLastWin32Error
        /// gives the cause when the return is zero.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", SetLastError = true)]
        public static extern int PostMessage(IntPtr HWnd, uint Msg, Int32 WParam, Int32 LParam);

        /// <summary>
        /// HandleRef keeps its wrapper object alive until the native call returns, so the handle it
        /// carries stays valid during the call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(HandleRef hWnd);
    }
}
