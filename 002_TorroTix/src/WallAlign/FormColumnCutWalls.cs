using System;
using System.Windows.Forms;

namespace WallAlign
{
    /// <summary>
    /// 自定义W窗口类
    /// </summary>
    public partial class FormColumnCutWalls : Form
    {
        /// <summary>
        /// 公有属性
        /// </summary>
        public DialogResult result = DialogResult.Cancel;
        /// <summary>
        /// Defaults to true; the designer leaves both radio buttons unchecked initially.
        /// </summary>
        public Boolean isPresentOrIsLink = true;

        public FormColumnCutWalls()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 确定: the link choice is taken only when its radio button is checked.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            isPresentOrIsLink = !radioButton_LinkColumn.Checked;
            result = DialogResult.OK;
            Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            result = DialogResult.Cancel;
            Close();
        }
    }
}
