using System.Collections.Generic;
using GalaSoft.MvvmLight;
using OkCommand.Model;
using OkCommand.Model.Helpers;

namespace OkCommand.ViewModel
{
    /// <summary>
    /// The dock menu: the add-in's commands by discipline and group, once the ribbon is read.
    /// </summary>
    public class DockPanelMenuPageViewModel : ViewModelBase
    {
        private List<CmdDiscipline> disciplines = new List<CmdDiscipline>();

        public List<CmdDiscipline> Disciplines
        {
            get => disciplines;
            set => Set(ref disciplines, value);
        }

        public void Load(RibbonManager ribbonManager)
        {
            Disciplines = RibbonItemInfoHelpers.GetCmdDisciplineList(ribbonManager.Infos ?? new List<RibbonItemInfo>());
        }
    }

    /// <summary>
    /// What a category user control shows: the disciplines of the dock menu.
    /// </summary>
    public class CategoryViewModel : ViewModelBase
    {
        private readonly DockPanelMenuPageViewModel menu;

        public CategoryViewModel(DockPanelMenuPageViewModel menu)
        {
            this.menu = menu;
        }

        public List<CmdDiscipline> Disciplines => menu.Disciplines;
    }
}
