/*
 * Builds the dock menu's discipline and group lists from ribbon command infos.
 * GetCmdDisciplineList walks the XML-defined BrirodorKmDisciplines tree. For each listed command
 * name, it picks the first info whose name matches once whitespace, '|' and '*' are stripped, so
 * the menu keeps the definition's nesting. The other two helpers collect distinct group or
 * discipline names from the '>'-separated Paths of each info, in first-seen order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using OkCommand.Model.BrirodorDockMenu;

namespace OkCommand.Model.Helpers
{
    public static partial class RibbonItemInfoHelpers
    {
        private static readonly Encoding Encoding;

        static RibbonItemInfoHelpers()
        {
            // Encoding.Default depends on the runtime and machine: it is the system ANSI code page
            // on .NET Framework and UTF-8 on .NET Core.
            Encoding = Encoding.Default;
        }

        /// <summary>
        /// The result follows the order of BrirodorKmDisciplines, not the order of the input list.
        /// Groups and disciplines left with no matched commands are dropped.
        /// </summary>
        public static List<CmdDiscipline> GetCmdDisciplineList(List<RibbonItemInfo> cmdWithValidDiscipline)
        {
            var cmdDisciplines = new List<CmdDiscipline>();

            foreach (var brirodorKmDiscipline in BrirodorKmDisciplines)
            {
                var groups = new List<CmdGroup>();
                foreach (var cmdDisciplineGroup in brirodorKmDiscipline.Groups)
                {
                    var groupCmds = new List<RibbonItemInfo>();
                    foreach (var disGrpCmd in cmdDisciplineGroup.Commands)
                    {
                        // The class matches whitespace (\s already covers \n), '|' and '*', so
                        // "Wall |\n Tag*" becomes "WallTag". The comparison that follows stays
                        // case-sensitive.
                        var cmdName = Regex.Replace(disGrpCmd.Name, "[\\s\\n|*]+", "", RegexOptions.Compiled);
                        // Both sides are normalized the same way, and the first matching info in
                        // the input list wins. Every input name is re-normalized for each listed
                        // command.
                        var foundCmd = cmdWithValidDiscipline.FirstOrDefault(cmd => Regex.Replace(cmd.Name, "[\\s\\n|*]+", "", RegexOptions.Compiled) == cmdName);
                        // Contains uses RibbonItemInfo.Equals, which compares CommandId and
                        // CommandTooltip ordinally. A command listed twice in a group, or two
                        // names that normalize alike, therefore adds the item only once.
                        if (foundCmd == null || groupCmds.Contains(foundCmd))
                        {
                            continue;
                        }
                        groupCmds.Add(foundCmd);
                    }

                    if (groupCmds.Count == 0)
                    {
                        continue;
                    }

                    groups.Add(new CmdGroup(cmdDisciplineGroup.Name, groupCmds));
                }

                if (groups.Count == 0)
                {
                    continue;
                }

                cmdDisciplines.Add(new CmdDiscipline(brirodorKmDiscipline.Name, groups));
            }

            return cmdDisciplines;
        }

        /// <summary>
        /// Only paths whose tab equals the first BRIRODOR tab name, with or without the "%BRIRODOR-"
        /// prefix, count. Those paths need a second '&gt;' segment, which becomes the group name.
        /// </summary>
        private static List<string> GetGroupNameList(IEnumerable<RibbonItemInfo> cmdListMatchDiscipline)
        {
            var groupNameList = new List<string>();
            foreach (var cmdNotMatchDisciplineInfo in cmdListMatchDiscipline)
            {
                // Removing the prefix gives the bare tab name: "%BRIRODOR-Arch" becomes "Arch".
                var gjtName = BrirodorTab.TabNameList[0].Replace("%BRIRODOR-", "");
                // Split('>')[1] throws IndexOutOfRangeException when a matching path has no '>'.
                if (cmdNotMatchDisciplineInfo.Paths.Split('>')[0] == gjtName)
                {
                    if (!groupNameList.Contains(cmdNotMatchDisciplineInfo.Paths.Split('>')[1]))
                    {
                        groupNameList.Add(cmdNotMatchDisciplineInfo.Paths.Split('>')[1]);
                    }
                }

                // When the first tab name has no prefix, this test repeats the one above, and the
                // Contains guard keeps the name from being added twice.
                if (cmdNotMatchDisciplineInfo.Paths.Split('>')[0] == BrirodorTab.TabNameList[0])
                {
                    if (!groupNameList.Contains(cmdNotMatchDisciplineInfo.Paths.Split('>')[1]))
                    {
                        groupNameList.Add(cmdNotMatchDisciplineInfo.Paths.Split('>')[1]);
                    }
                }
            }
            return groupNameList;
        }

        private static List<string> GetDisciplineNameList(List<RibbonItemInfo> cmdWithValidDiscipline)
        {
            var disciplineNameList = new List<string>();
            foreach (var cmd in cmdWithValidDiscipline)
            {
                // The first '>' segment is the tab. An empty Paths gives one empty segment, so ""
                // is added as a discipline name.
                var paths = cmd.Paths.Split('>');
                var tabParts = paths[0].Split('-');
                // The discipline is the text after the tab's last '-'. For example, "BRIRODOR-Arch"
                // gives "Arch", and a tab without '-' is used whole.
                var disciplineName = tabParts[tabParts.Length - 1];
                if (!disciplineNameList.Contains(disciplineName))
                {
                    disciplineNameList.Add(disciplineName);
                }
            }
            return disciplineNameList;
        }
    }
}
