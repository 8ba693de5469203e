using System;
using System.ComponentModel;
using System.Windows.Forms;
using CalreRen;
using System.IO;
using MadMilkman.Ini;
using MessageBox = System.Windows.Forms.MessageBox;
using Autodesk.Revit.Exceptions;
using Environment = System.Environment;
using File = System.IO.File;


namespace MiviRel
{
    public class FormStatisticsHole : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts as null and stays null until a folder is assigned.
        /// </summary>
        public string path = null;
        private FormResultTip tip = null;
        /// <summary>
        /// Nothing in this class sets it, so it stays null until the code that opens the form
        /// assigns it.
        /// </summary>
        public Autodesk.Revit.UI.UIApplication uiapp;

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.TextBox textBox_Title;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_Path;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_Scan;

        #endregion

    }

}
