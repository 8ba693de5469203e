using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using OkCommand.Model;

namespace OkCommand.ViewModel
{
    /// <summary>
    /// The command search: the ribbon commands whose name, shortcut or tooltip contains the text typed.
    /// </summary>
    public class MainVm : ViewModelBase
    {
        private readonly RibbonManager ribbonManager;
        private string searchText = string.Empty;
        private List<RibbonItemInfo> results = new List<RibbonItemInfo>();

        public MainVm(RibbonManager ribbonManager)
        {
            this.ribbonManager = ribbonManager;
        }

        public string SearchText
        {
            get => searchText;
            set
            {
                Set(ref searchText, value ?? string.Empty);
                Results = string.IsNullOrEmpty(searchText) || ribbonManager.InfosTrie == null
                    ? ribbonManager.FindButton(searchText)
                    : ribbonManager.InfosTrie.Retrieve(searchText).ToList();
            }
        }

        public List<RibbonItemInfo> Results
        {
            get => results;
            private set => Set(ref results, value ?? new List<RibbonItemInfo>());
        }
    }
}
