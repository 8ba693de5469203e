/*
 * A dialog form built on BRIRODORBaseForm that holds a mode number, a Revit document and its own
 * controls: OK and Cancel buttons, a file name box and two radio buttons. Callers set nMode and
 * Doc from outside; only the form itself can read them back.
 */
using System.ComponentModel;
using System.Runtime.Remoting.Contexts;
using System.Windows.Forms;

using CalreRen;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Events;

namespace TorroTix.Common
{
    /// <summary>
    /// 链接CAD任务窗体信息
    /// </summary>
    public class FormLinkDwgSingle : BRIRODORBaseForm
    {
        /// <summary>
        /// 模式
        /// 1、查找已有dwg模型
        /// 2、链接指定dwg文件
        /// </summary>
        public int nMode { private get; set; }
        /// <summary>
        /// Write-only from outside, like nMode, so callers assign the target document before the
        /// form uses it.
        /// </summary>
        public Document Doc { private get; set; }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button_Cancle;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_FileName;
        private System.Windows.Forms.RadioButton radioButton_OnlyView;
        private System.Windows.Forms.RadioButton radioButton_All;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
