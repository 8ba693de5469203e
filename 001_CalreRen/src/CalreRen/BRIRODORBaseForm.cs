/*
 * Provides a base form that, while SaveControlsValue is true (the constructor's default), restores
 * its controls' values at Load from a FormMemory record keyed by the form's Name under inipath,
 * and saves them through inipath again when the form closes. At Load it also calls
 * SetControlBoxStyle, SetMaxiBoxStyle or SetMiniBoxStyle with false for each caption button the
 * form lacks. StartFocusAutoSwitchMode attaches a CursorLeaveModeless to the form on demand.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValtavikDotNetHelper;
using System.Runtime.CompilerServices;

namespace CalreRen
{
    public partial class BRIRODORBaseForm : Form
    {
        /// <summary>
        /// Stays null until StartFocusAutoSwitchMode runs, and is created at most once per form.
        /// </summary>
        public CursorLeaveModeless switchFocus;//焦点切换控件

        private bool isModal;

        private IContainer components;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BRIRODORBaseForm()
        {
            InitializeComponent();
            // A derived form can set SaveControlsValue to false in its own constructor, before
            // Load, to skip both restoring and saving.
            SaveControlsValue = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartFocusAutoSwitchMode()//窗体需要至少一个textbox
        {
            if (switchFocus == null)
            {
                switchFocus = new CursorLeaveModeless(this) { Enabled = true };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BRIRODORBaseForm_Load(object sender, EventArgs e)
        {
            if (SaveControlsValue)
            {
                // Without a stored record for this Name, the controls keep their designer values.
                if (FormMemory.IsExistByName(inipath, Name))
                {
                    string[] command = FormMemory.GetMemory(inipath, Name); //读取最近一次选择情况
                    this.SetControlsValue(command);
                }
            }
            bool hascontrolbox = ControlBox;//是否有关闭按钮
            // A FixedSingle border counts as having no maximize button even when MaximizeBox is
            // true.
            bool hasmaxi = ((MaximizeBox) && (FormBorderStyle != FormBorderStyle.FixedSingle));//是否有最大化按钮
            bool hasmini = MinimizeBox;//是否有最小化按钮
            if (!hascontrolbox)
                SetControlBoxStyle(false);
            if (!hasmaxi)
                SetMaxiBoxStyle(false);
            if (!hasmini)
                SetMiniBoxStyle(false);
        }

        /// <summary>
        /// 是否记忆窗体Controls的值，默认保存
        /// </summary>
        protected bool SaveControlsValue { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BRIRODORBaseForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (SaveControlsValue)
            {
                if (SaveControlsValue)
                {
                    this.SaveControlsValue(inipath);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (BRIRODORBaseForm));
            SuspendLayout();
            // 
            // BRIRODORBaseForm
            // 
            resources.ApplyResources(this, "$this");
            Load += new EventHandler(BRIRODORBaseForm_Load);
            FormClosed += new FormClosedEventHandler(BRIRODORBaseForm_FormClosed);
            ResumeLayout(false);
        }
    }
}
