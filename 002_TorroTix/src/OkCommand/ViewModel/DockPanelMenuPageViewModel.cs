using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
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
        private CmdDiscipline selectedDiscipline;
        private RibbonManager ribbonManager;

        public DockPanelMenuPageViewModel()
        {
            RunCommand = new RelayCommand<RibbonItemInfo>(Run);
        }

        public List<CmdDiscipline> Disciplines
        {
            get => disciplines;
            set => Set(ref disciplines, value);
        }

        /// <summary>The discipline picked in the list; the accordion shows its groups.</summary>
        public CmdDiscipline SelectedDiscipline
        {
            get => selectedDiscipline;
            set => Set(ref selectedDiscipline, value);
        }

        /// <summary>Runs a command item pressed in the dock menu, as its ribbon button does.</summary>
        public RelayCommand<RibbonItemInfo> RunCommand { get; }

        public void Load(RibbonManager ribbonManager)
        {
            this.ribbonManager = ribbonManager;
            Disciplines = RibbonItemInfoHelpers.GetCmdDisciplineList(ribbonManager.Infos ?? new List<RibbonItemInfo>());
        }

        private void Run(RibbonItemInfo info)
        {
            ribbonManager?.Run(info);
        }
    }

    /// <summary>
    /// What a category user control shows: the disciplines of the dock menu, the picked one's groups,
    /// and the command that runs a pressed item.
    /// </summary>
    public class CategoryViewModel : ViewModelBase
    {
        private readonly DockPanelMenuPageViewModel menu;

        public CategoryViewModel(DockPanelMenuPageViewModel menu)
        {
            this.menu = menu;
        }

        public List<CmdDiscipline> Disciplines => menu.Disciplines;

        public List<CmdGroup> Groups => menu.SelectedDiscipline?.Groups;

        public RelayCommand<RibbonItemInfo> RunCommand => menu.RunCommand;
    }
}
