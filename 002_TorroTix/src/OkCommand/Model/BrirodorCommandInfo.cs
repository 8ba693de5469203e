namespace OkCommand.Model
{
    /// <summary>
    /// A command of the add-in as Lerm-Kmj-Json.json describes it: name, shortcut, tooltip and help address.
    /// </summary>
    public class BrirodorCommandInfo
    {
        public string Name { get; set; }
        public string Shortcuts { get; set; }
        public string Tooltip { get; set; }
        public string Url { get; set; }
        public string CmdShortcuts { get; set; }

        /// <summary>
        /// The sample that the tooltip view model shows at design time.
        /// </summary>
        public static (string BrirodorCmdName, string BrirodorCmdShortcut, string BrirodorCmdShortTooltip, string BrirodorCmdLongTooltip, string BrirodorCmdTipImage) MockInfo()
        {
            return ("沿轴网生成墙", "ZW", "沿选中的轴网生成墙", "沿选中的轴网生成墙，墙类型与偏移在对话框中选择", "");
        }
    }
}
