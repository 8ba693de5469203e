/*
 * Holds the state of a Revit dialog for text and rooms built from an imported CAD drawing. This
 * includes the document and active view, a modeless event wrapper, the chosen drawing, hidden
 * layer names and text types. The controls cover layer choices, text type and creation options.
 */
using CalreRen;
using BRIRODORRevit;
using CalreRen;
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Application = System.Windows.Forms.Application;
using System.Windows;

namespace TorroTix
{
    public class FormRoomText:BRIRODORBaseForm
    {
        private Document m_doc;
        private ModalLessEventWrap m_modelLessEvent;
        ImportInstance m_dwgInst = null;
        private List<String> m_HideLayers;

        private View m_activeView;

        /// <summary>
        /// Settable from outside but readable only inside this class.
        /// </summary>
        public bool IsRoomText { set; private get; }

        private int m_nSel = 0;
        List<ElementType> m_TextTypeList = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Button button_GenRevitModel;
        private System.Windows.Forms.TextBox textBox_ProgressInfo;
        private System.Windows.Forms.CheckBox checkBox_RoomName;
        private System.Windows.Forms.Label label_Text;
        private System.Windows.Forms.ComboBox comboBox_TextType;
        private System.Windows.Forms.Button button_SelLayer;
        private System.Windows.Forms.TextBox textBox_TextLayer;
        private System.Windows.Forms.Label label_Layer;
        private System.Windows.Forms.CheckBox checkBox_CreateRoom;
        private System.Windows.Forms.Label label_BHLayer;
        private System.Windows.Forms.TextBox textBox_BHLayer;
        private System.Windows.Forms.Button button_SelBHLayer;
        private System.Windows.Forms.CheckBox checkBox_Create3DName;

        /// <summary>
        /// Reads m_doc.ActiveView at call time rather than the stored m_activeView, so the result
        /// follows whichever view is active then; true when the drawing is not hidden in that view.
        /// </summary>
        private bool IsVisibleInActiveView(ImportInstance inst)
        {
            return !inst.IsHidden(m_doc.ActiveView);
        }
    }
}
