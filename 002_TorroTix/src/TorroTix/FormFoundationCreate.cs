/*
 * Declares fields for a Windows Forms dialog that works on a Revit document: its controls, a grid,
 * and lists of levels, families, family symbols and FCBaseType entries. Two public properties let
 * callers set a flag and a command string. The two shown methods test whether a Level is the one
 * named in the level combo box by comparing names as plain strings.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalreRen;
using CalreRen;
using CalreRen.UI;
using TorroTix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SourceGrid.Cells;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;

namespace TorroTix
{
    public partial class FormFoundationCreate : BRIRODORBaseForm
    {
        private TableTextControl m_TableControl;
        private SourceGrid.Grid m_grid;
        /// <summary>
        /// Each entry pairs a string with the ElementId of an element in the document, so a display
        /// text can be mapped back to a model element.
        /// </summary>
        private List<Tuple<String, ElementId>> m_allFamilySymbolList;
        private Document m_doc;
        private List<Level> m_LevelList;
        private List<FCBaseType> m_listTypes;
        private List<Family> m_ProjectFamilyList;
        /// <summary>
        /// Being readonly, this and the next field can only be assigned in their declaration or in
        /// a constructor of this class, and keep that value for the form's lifetime.
        /// </summary>
        private readonly string m_strCusTumName;
        private readonly string m_strSplitstring;
        private String m_FamilyNameKey;
        bool m_CloseByExecCommand;
        private int m_nType;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox_Level;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Panel panel_Holder;
        private System.Windows.Forms.Label label_Level;
        private System.Windows.Forms.TextBox textBox_RealLevel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_ConGrade;
        private System.Windows.Forms.Button button_BatchFamily;
        private System.Windows.Forms.TextBox textBox_ColBaseJDLevel;
        private GroupBoxRound panel_CT;
        private System.Windows.Forms.RadioButton radioButton_CTXDLevel;
        private System.Windows.Forms.RadioButton radioButton_CTJDLevel;
        private System.Windows.Forms.TextBox textBox_CTJDLevel;
        private System.Windows.Forms.CheckBox checkBox_ZHCutCT;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton radioButton_ZHXDLevel;
        private System.Windows.Forms.RadioButton radioButton_ZHJDLevel;
        private System.Windows.Forms.TextBox textBox_ZHLength2;
        private System.Windows.Forms.TextBox textBox_ZHLength1;
        private GroupBoxRound panel_ColBase;
        private GroupBoxRound panel_ZH;
        private System.Windows.Forms.TextBox textBox_ZHJDLevel;
        private System.Windows.Forms.RadioButton radioButton_CoLBaseXDLevel;
        private System.Windows.Forms.RadioButton radioButton_ColBaseJDLevel;
        private System.Windows.Forms.Label label_Tishi;
        private System.Windows.Forms.TextBox textBox_height;
        private System.Windows.Forms.Button button_batchheight;
        private System.Windows.Forms.RadioButton radioButton_ColBaseTopLevel;
        private System.Windows.Forms.RadioButton radioButton_ColBaseBotLevel;
        private System.Windows.Forms.Panel panel_ColBaseLevel;
        private System.Windows.Forms.Panel panel_CT_GC;
        private System.Windows.Forms.RadioButton radioButton_CT_GC;
        private System.Windows.Forms.RadioButton radioButton_CT_JD;
        private System.Windows.Forms.Panel panel_ColBase_GC;
        private System.Windows.Forms.RadioButton radioButton_ColBase_GC;
        private System.Windows.Forms.RadioButton radioButton_ColBase_JD;
        private System.Windows.Forms.Panel panel_ZH_GC;
        private System.Windows.Forms.RadioButton radioButton_ZH_GC;
        private System.Windows.Forms.RadioButton radioButton_ZH_JD;
        private GroupBoxRound groupBox1;
        private System.Windows.Forms.Button button_DelRow;
        private System.Windows.Forms.Button button_SelTable;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel_CTBaseLevel;
        private System.Windows.Forms.RadioButton radioButton_CTBaseTopLevel;
        private System.Windows.Forms.RadioButton radioButton_CTBaseBotLevel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// The getter is private, so outside code can set this flag but only this class can read it
        /// back.
        /// </summary>
        public bool ZHIsBlock { private get; set; }

        /// <summary>
        /// Auto-property with no default, so it stays null until a caller assigns it.
        /// </summary>
        public string CommandToLaunch { get; set; }

        /// <summary>
        /// Uses string.Equals, an ordinal, case-sensitive comparison, so "Level 1" does not match
        /// "level 1" or "Level 1 " with a trailing space. If the combo box text is empty, only a
        /// level with an empty name matches. A level whose Name is null throws instead of returning
        /// false. Its Level-to-bool shape fits a predicate such as List&lt;Level&gt;.Find.
        /// </summary>
        private bool IsSelectedLevel(Level lv)
        {
            return (lv).Name.Equals(this.comboBox_Level.Text);
        }

        /// <summary>
        /// Runs the same comparison as IsSelectedLevel, so for any level the two methods return the
        /// same result.
        /// </summary>
        private bool IsSelectedLevelName(Level lv)
        {
            return (lv).Name.Equals(this.comboBox_Level.Text);
        }
    }
}
