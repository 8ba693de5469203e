/*
 * A WinForms user control that stacks a select button, a scrolling list box and a delete button
 * inside one docked group box. Its text properties read and write the child controls' captions
 * directly, so values set in the designer land on those controls. The filter and flag properties
 * are plain auto-properties that hold settings for whoever hosts the control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Form = System.Windows.Forms.Form;
using CalreRen.UI;
using ComboBox = System.Windows.Forms.ComboBox;
using TextBox = System.Windows.Forms.TextBox;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace CalreRen.UI
{
    public partial class LayerSelectP : UserControl
    {
        public LayerSelectP()
        {
            // This must run before any property accessor, since those accessors dereference the
            // group box and buttons it creates.
            InitializeComponent();
        }
        /// <summary>
        /// groupbo显示名称
        /// </summary>
        [DisplayName("组名称"), Category("自定义属性"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public string GroupBoxLayerText
        {
            get { return groupBoxLayer.Text; }
            set { groupBoxLayer.Text = value; }
        }
        /// <summary>
        /// 选择按钮名称显示
        /// </summary>
        /// 
        [DisplayName("选择按钮名称"), Category("自定义属性"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public string ButtonSelectText
        {
            get { return buttonSelect.Text; }
            set { buttonSelect.Text = value; }
        }
        /// <summary>
        /// 删除按钮名称显示
        /// </summary>
        /// 
        [DisplayName("删除按钮名称"), Category("自定义属性"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public string ButtonDeleteText
        {
            get { return buttonDelete.Text; }
            set { buttonDelete.Text = value; }
        }
        /// <summary>
        /// 选择过滤，作用检测图层数量
        /// </summary>
        [DisplayName("选择过滤"), Category("自定义属性"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public SF SelectFilter { get; set; }
        /// <summary>
        /// Defaults to false, so no form is shown on select unless a host turns it on.
        /// </summary>
        [DisplayName("选择时显示窗体"), Category("自定义属性"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public bool IsSelShow { get; set; } = false;
        /// <summary>
        /// Defaults to true.
        /// </summary>
        [DisplayName("不显示未知错误"), Category("自定义属性"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public bool IsShowError { get; set; } = true;
        /// <summary>
        /// 检测类型
        /// </summary>
        public enum SF
        {
            /// <summary>
            /// ALL comes first, so an unset SelectFilter, which holds default(SF), starts as ALL.
            /// </summary>
            ALL, Curve, Text, Hatch, Block,
        }
    }
}
