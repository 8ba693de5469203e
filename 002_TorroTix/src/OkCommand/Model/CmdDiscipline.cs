using System.Collections.Generic;
using OkCommand.Common;
using OkCommand.Model.Helpers;

namespace OkCommand.Model
{
    /// <summary>
    /// A discipline of the dock menu with its command groups.
    /// </summary>
    public class CmdDiscipline
    {
        public CmdDiscipline(string name, List<CmdGroup> groups)
        {
            Name = name;
            Groups = groups;
        }

        public string Name { get; set; }
        public List<CmdGroup> Groups { get; }
        /// <summary>The module whose commands the discipline lists: the one BrirodorKM.xml describes.</summary>
        public string ModuleName { get; set; } = RibbonItemInfoHelpers.BrirodorKmModuleName;
        public string CmdModuleType { get; set; } = nameof(InternalModuleType.Revit);

        public override string ToString() => Name;
    }

    /// <summary>
    /// A named group of ribbon commands.
    /// </summary>
    public class CmdGroup
    {
        public CmdGroup(string name, List<RibbonItemInfo> commands)
        {
            Name = name;
            Commands = commands;
        }

        public string Name { get; }
        public List<RibbonItemInfo> Commands { get; }
    }

    /// <summary>
    /// The add-in's own ribbon tabs; UIRibbon fills the list when it builds the ribbon.
    /// </summary>
    public static class BrirodorTab
    {
        public static List<string> TabNameList = new List<string>();
    }
}
