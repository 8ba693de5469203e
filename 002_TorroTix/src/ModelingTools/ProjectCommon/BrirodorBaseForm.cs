/*
 * Base WinForms window with a designer-style setup. The constructor builds a component container,
 * sets a 284×261 client size with font-based scaling, and wires the Load handler. Dispose releases
 * that container before the base form.
 */
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

namespace ModelingTools.ProjectCommon
{
    /// <summary>
    /// 标准窗口基类,所有窗口继承此类,有利于统一管理和控制。
    /// </summary>
    public class BrirodorBaseForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 标准窗口基类构造函数
        /// </summary>
        public BrirodorBaseForm()
        {
            InitializeComponent();
        }
        #region 窗体事件
        /// <summary>
        /// 窗口加载处理,用此方式控制窗口Load事项因为1.窗口最小化有助于控制窗口恢复正常； 2.有利于以后实现个性化窗口显示
        /// </summary>
        private void BrirodorBaseForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 窗体卸载处理
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when called from the finalizer, where managed members must not be
            // touched, so the container is released only on an explicit Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "BrirodorBaseForm";
            this.Load += new System.EventHandler(this.BrirodorBaseForm_Load);
            this.ResumeLayout(false);
        }
    }

}
