/*
 * Holds the export-plan flags and rebuilds the design load table from the grade radio buttons.
 */
using System.Windows.Forms;

namespace TorroTix
{
    public partial class FormPipeFire
    {
        /// <summary>
        /// 提示框是否用 2011 界面样式。
        /// </summary>
        private CheckBox linkedWin2011UI = new CheckBox();

        public bool ShowExportPlanMessage;
        public bool ExportPlan;

        /// <summary>
        /// 重建设计负荷表。
        /// </summary>
        public void RefreshLB()
        {
            // Medium grade passes 2; any other checked grade passes 1.
            BuildGradeLoadTable(radioButton_GradeMedium.Checked ? 2 : 1);
        }
    }
}
