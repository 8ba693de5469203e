using System;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using System.IO;
using File = System.IO.File;

namespace MiviRel
{
    public class FormBeamHole : System.Windows.Forms.Form
    {
        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton radioInLocal;
        private System.Windows.Forms.RadioButton radioInLinked;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private CalreRen.UI.GroupBoxRound groupBox_PipeHole;
        private System.Windows.Forms.Button button_SoftCasingXMl;
        private CalreRen.UI.GroupBoxRound groupBox_PipeCasing;
        private System.Windows.Forms.RadioButton radioButton_SoftPipe;
        private System.Windows.Forms.RadioButton radioButton_inflexPipe;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox textBox_PipeDistance;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBox_pipeHoleDiameter;
        private System.Windows.Forms.TextBox textBox_PipeOffset;
        private System.Windows.Forms.CheckBox checkBox_PipeHasCasing;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton radioAutoPipeHoleSize;
        private System.Windows.Forms.RadioButton radioSpecifyPipeHole;
        private System.Windows.Forms.Button button_InflexCasingXMl;
        private System.Windows.Forms.RadioButton radioButtonLocal;
        private System.Windows.Forms.RadioButton radioButtonLinked;

        /// <summary>
        /// Nothing in this class assigns these result fields, so each keeps its default until code
        /// outside sets it.
        /// </summary>
        public MEPCurveModel mepCurveLocation;
        /// <summary>
        /// Both size modes share one enum type, so a value meant for one can be stored in the other
        /// without a compile error.
        /// </summary>
        public OpenCasingSizeMode pipeSizeMode;
        public OpenCasingSizeMode inflexOrSoftPipeCasingMode;
        /// <summary>
        /// Unset numbers read as 0 and unset flags as false, so "not entered" looks the same as an
        /// entered zero.
        /// </summary>
        public bool PipeHasCasing;
        public double pipeDistance;
        public double pipeoffset;
        public double pipeHoleDiameter;
        /// <summary>
        /// Each of these flags holds a two-way choice in one bool, so there is no separate unset
        /// state.
        /// </summary>
        public Boolean PipeoffsetOrCustom;
        public Boolean InflexOrSoftPipe;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;

        #endregion

      
    }
}
