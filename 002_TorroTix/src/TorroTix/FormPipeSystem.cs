using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalreRen;
using CalreRen;
using CalreRen.UI;
using Application = System.Windows.Forms.Application;
using Autodesk.Revit.DB.Structure;

namespace TorroTix
{
    /// <summary>
    /// Dialog that builds piping from the pipe and label layers of an imported CAD drawing.
    /// </summary>
    public class FormPipeSystem : BRIRODORBaseForm
    {
        private Document m_doc;
        private ModalLessEventWrap m_modelLessEvent;
        /// <summary>
        /// Starts at EventImpl.DefaultIndex; test against that value, not zero, to detect the unset
        /// state.
        /// </summary>
        private int m_buttonClickIndex = EventImpl.DefaultIndex;
        /// <summary>
        /// Revit XYZ values are in internal units (feet), not the project's display units.
        /// </summary>
        private XYZ m_ClickPt;
        /// <summary>
        /// Null until a drawing instance is assigned, so every use must handle null.
        /// </summary>
        ImportInstance m_dwgInst = null;

        private View m_activeView;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_offSet;
        private System.Windows.Forms.TextBox textBox_AllOffset;
        private System.Windows.Forms.TextBox textBox_LinkedMaxLength;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBox_Link;
        private System.Windows.Forms.Button button_ClearLayer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_SelLineTextLayer;
        private System.Windows.Forms.TextBox textBox_LineTextLayer;
        private System.Windows.Forms.Button button_SelTextLayer;
        private System.Windows.Forms.TextBox textBox_TextLayer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button_SelLayer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_Layer;
        private System.Windows.Forms.Label label_Layer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.Button button_GenRevitModel;
        private System.Windows.Forms.TextBox textBox_ProgressInfo;
        private GroupBoxRound group_PipeDiameter;
        /// <summary>
        /// Radio buttons under one parent are mutually exclusive, so keep both in the same
        /// container to allow at most one checked.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_RevitDiameter;
        private System.Windows.Forms.RadioButton radioButton_CadDiameter;
        private System.Windows.Forms.Label label_Info;
        private System.Windows.Forms.Label label10;
        private GroupBoxRound groupBox1;
        private System.Windows.Forms.Button button_Measure;
        private System.Windows.Forms.TextBox textBox_SplitLength;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox_PipeAlignType;
        private System.Windows.Forms.Label label12;
        private SearchComboBox comboBox_CurveType;
        private SearchComboBox comboBox_Level;
        private SearchComboBox comboBox_AllDiameter;
        private SearchComboBox comboBox_SystemType;
    }
}
