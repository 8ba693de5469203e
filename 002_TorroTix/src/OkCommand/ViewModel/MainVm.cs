using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using OkCommand.Model;

namespace OkCommand.ViewModel
{
    /// <summary>
    /// The command search: the ribbon commands whose name contains the text typed, and those whose name,
    /// shortcut or tooltip does in the search trie (which leaves out the add-in's own tabs).
    /// </summary>
    public class MainVm : ViewModelBase
    {
        private readonly RibbonManager ribbonManager;
        private string searchText = string.Empty;
        private List<RibbonItemInfo> results = new List<RibbonItemInfo>();

        public MainVm(RibbonManager ribbonManager)
        {
            this.ribbonManager = ribbonManager;
            RunCommand = new RelayCommand<RibbonItemInfo>(ribbonManager.Run);
        }

        public string SearchText
        {
            get => searchText;
            set
            {
                Set(ref searchText, value ?? string.Empty);
                var found = ribbonManager.FindButton(searchText) ?? new List<RibbonItemInfo>();
                Results = string.IsNullOrEmpty(searchText) || ribbonManager.InfosTrie == null
                    ? found
                    : found.Union(ribbonManager.InfosTrie.Retrieve(searchText)).ToList();
            }
        }

        public List<RibbonItemInfo> Results
        {
            get => results;
            private set => Set(ref results, value ?? new List<RibbonItemInfo>());
        }

        /// <summary>Runs a found command, as its ribbon button does.</summary>
        public RelayCommand<RibbonItemInfo> RunCommand { get; }
    }
}
