/*
 * Keeps the Revit UIDocument, the MDI client and active child window handles, and the callbacks
 * for mouse, paint, key, focus and form-client events; the constructor stores the document before
 * it calls InitWndHandle.
 */
using System;
using DllImportManeger;
using System.Windows.Forms;
using System.Drawing;
using Autodesk.Revit.UI;


namespace FreeDrawing
{
    public partial class WndMsgManager : IDisposable
    {
        protected UIDocument m_uiDoc;

        /// <summary>
        /// Static, so one jig form is shared by every instance of this class.
        /// </summary>
        private static JigTransparentForm m_jigForm;
        protected Form m_UserForm;

        /// <summary>
        /// Kept in a field so the delegate stays reachable for as long as this object lives.
        /// </summary>
        NewWndProc m_hMDIClientWndProc;
        IntPtr m_hMDIClientWndProcOld;

        NewWndProc m_hMDIActiveChildWndProc;
        IntPtr m_hMDIActiveChildWndProcOld;

        protected IntPtr m_hMDIClientWnd;
        protected IntPtr m_hMDIActiveChildWnd;
        protected IntPtr m_hMDIActiveChildClientWnd;

        public event MouseEventHandler OnMouseActivity;
        /// <summary>
        /// These are public delegate fields, not events, so outside code can invoke them or replace
        /// every handler with a plain assignment.
        /// </summary>
        public PaintEventHandler OnPaintEvent;
        public KeyEventHandler OnKeyDownEvent;

        /// <summary>
        /// Compares ids only, and reads m_uiDoc.ActiveView afresh on each call, so the result
        /// follows whichever view is active at that moment.
        /// </summary>
        private bool IsActiveUIView(UIView view) => view.ViewId == this.m_uiDoc.ActiveView.Id;
        public WndMsgManager.FocusChangeEvent OnFocusEvent;


        public WndMsgManager.MouseLeaveFormClientEvnetHandler OnMouseLeaveFormClientEvent;
        private bool m_bMouseOutOfUserFormClient;
        public WndMsgManager.MouseMoveIntoFormClientEvnetHandler OnMouseMoveIntoFormClientEvent;
        public WndMsgManager(UIDocument uiDoc)
        {
            try
            {
                this.m_uiDoc = uiDoc;

                this.InitWndHandle();

            }
            catch (ApplicationException ex)
            {
                throw ex;
            }
        }

        protected Pen JigPen { get; set; }


        public delegate void FocusChangeEvent(object sender, bool bHadFocus);

        public delegate void MouseLeaveFormClientEvnetHandler(object sender, EventArgs e);

        public delegate void MouseMoveIntoFormClientEvnetHandler(object sender, EventArgs e);
    }
}
