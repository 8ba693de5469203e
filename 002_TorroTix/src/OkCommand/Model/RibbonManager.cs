using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using RibbonButton = Autodesk.Windows.RibbonButton;
using RibbonItem = Autodesk.Windows.RibbonItem;
using Gma.DataStructures.StringSearch;

namespace OkCommand.Model
{
    /// <summary>
    /// Collects ribbon buttons, pairs them with Revit command ids, and keeps them as a sorted list
    /// plus a search trie.
    /// </summary>
    public class RibbonManager
    {
        public event EventHandler RibbonLoaded;
        private readonly RibbonControl Ribbon;
        public ITrie<RibbonItemInfo> InfosTrie;
        public RibbonManager()
        {
            Ribbon = ComponentManager.Ribbon;
        }

        public List<RibbonItemInfo> Infos { get; set; }

        /// <summary>
        /// Gather Buttons from Ribbon Tabs and Ribbon Tools(command ids)
        /// </summary>
        public void SnoopAll()
        {
            var rvtBuilders = SnoopRibbon();
            var infos = new List<RibbonItemInfo>();
            var rvtCommandIds = SnoopCommandIds();
            foreach (var commandId in rvtCommandIds)
            {
                var buttonName = commandId?.Name;
                // Matching is by substring, so the first button whose Id contains the command name
                // wins, even when that Id belongs to a longer name.
                var foundBuilder = rvtBuilders.FirstOrDefault(x => commandId !=null && x.Id != null && x.Id.Contains(buttonName));
                // Buttons without a tooltip are dropped unless their Id marks them as CustomCtrl.
                // When no button was found, both sides are null, so this test is false.
                if (foundBuilder?.ToolTip == null && foundBuilder?.Id?.Contains("CustomCtrl") == false)
                {
                    foundBuilder = null;
                }
                
                if(string.IsNullOrEmpty(foundBuilder?.Text))
                {
                    foundBuilder = null;
                }

                infos.Add(new RibbonItemInfo(foundBuilder, commandId));
            }

            // Entries without a button must go before the next RemoveAll, which reads RBtn.ToolTip
            // without a null check.
            infos.RemoveAll(info => info.RBtn == null);
            //remove Duplicate Items
            infos = infos.Distinct(new RibbonItemInfoComparer()).ToList();
            //Optional infos
            infos.RemoveAll((a) => a.RBtn.ToolTip == null && a.RBtn?.Id?.Contains("CustomCtrl") == false);

            // This instance only supplies Compare(a, b), which never reads its own null button.
            // Names containing BRIRODOR sort ahead of the rest.
            Infos = infos.OrderBy(info=>info,new RibbonItemInfo(null, null)).ToList();
            SnoopExternalBtns();

            // The trie is built from Infos, so it must run after Infos is assigned.
            ConstructTrie();
        }
        /// <summary>
        /// Gather buttons added by external applications.
        /// </summary>
        private void SnoopExternalBtns()
        {
            // Appends to Infos with no sort or trie rebuild, so Infos must already be assigned. A
            // pulldown (a button with sub items) runs no command, a button with no text is left out
            // as SnoopAll leaves it out, and a button already in Infos is not added again.
            foreach (var tab in Ribbon.Tabs)
            {
                foreach (var panel in tab.Panels)
                {
                    if (!(panel.Source is RibbonPanelSource source)) { continue; };
                    List<RibbonButton> buttons = GetButtons(source.Items);
                    var externalButtons = buttons.Where(x => x.Id.Contains("CustomCtrl") && SubItemsOf(x) == null && !string.IsNullOrEmpty(x.Text));
                    foreach (var button in externalButtons)
                    {
                        var commandId = RevitCommandId.LookupCommandId(button.Id);
                        var info = new RibbonItemInfo(button, commandId);
                        if (!Infos.Contains(info)) Infos.Add(info);
                    }
                    
                }
            }
        }
        /// <summary>
        /// Gather Buttons from all ribbon panels.
        /// </summary>
        /// <returns></returns>
        private List<RibbonButton> SnoopRibbon()
        {
            var foundButtons = new List<RibbonButton>();
            // If any tab or panel throws, the scan stops, but the buttons found before that point
            // are still returned.
            try
            {
                foreach (var tab in Ribbon.Tabs)
                {
                    foreach (var panel in tab.Panels)
                    {
                        if (!(panel.Source is RibbonPanelSource source)) { continue; };
                        foundButtons.AddRange(GetButtons(source.Items));
                    }
                }
            }
            catch(Exception e) { 
            }
            return foundButtons;
        }
        /// <summary>
        /// Find Buttons from Ribbon.Panels.Source.Items or ribbonItemCollection
        /// </summary>
        /// <param name="items"></param>
        private List<RibbonButton> GetButtons(List<RibbonItem> items)
        {
            var buttons = new List<RibbonButton>();
            foreach (var item in items)
            {
                var b = item as RibbonButton;
                if (b != null)
                {
                    // SubItems is not public, so it is read through reflection. A button's sub
                    // items are listed before the button itself.
                    PropertyInfo subItemsInfo = typeof(RibbonButton).GetProperty("SubItems", BindingFlags.Instance | BindingFlags.NonPublic);
                    var ribbonItems = subItemsInfo.GetValue(b, null);
                    if (ribbonItems != null)
                    {
                        var ribbonItemCollection = ribbonItems as RibbonItemCollection;
                        foreach (var subItem in ribbonItemCollection)
                        {
                            var rb = subItem as RibbonButton;
                            if (rb != null) buttons.Add(rb);
                        }
                    }
                    buttons.Add(b);
                }
                var rc = item as RibbonRowPanel;
                if (rc != null)
                {
                    // If one row panel fails, only that row's buttons are lost.
                    try
                    {
                        buttons.AddRange(GetButtons(rc.Source.Items));
                    }
                    catch(Exception ex){
                        
                    }
                }
            }

            return buttons;
        }
        /// <summary>
        /// A pulldown's sub items, read as GetButtons reads them; null for a plain button.
        /// </summary>
        private static RibbonItemCollection SubItemsOf(RibbonButton button)
        {
            return typeof(RibbonButton).GetProperty("SubItems", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(button, null) as RibbonItemCollection;
        }
        /// <summary>
        /// Find RevitCommandId by LookupPostableCommandId
        /// </summary>
        private List<RevitCommandId> SnoopCommandIds()
        {
            var commandIds = new List<RevitCommandId>();
            // Each PostableCommand value that fails lookup is skipped, so the result can be
            // shorter than the enum.
            foreach (var item in Enum.GetValues(typeof(PostableCommand)))
            {
                var postableCommand = (PostableCommand)item;
                try
                {
                    commandIds.Add(RevitCommandId.LookupPostableCommandId(postableCommand));
                }
                catch(Exception ex)
                {
                }
            }
            return commandIds;
        }
        public List<RibbonItemInfo> FindButton(string name)
        {
            var foundInfo = new List<RibbonItemInfo>();
            try
            {

            
            if (string.IsNullOrEmpty(name))
            {
                
                // This returns the Infos list itself, so callers that change it change Infos.
                return Infos;
            }

            // The match is a case-sensitive substring of the button text. Any exception here, such
            // as a null Text, yields an empty list.
            foundInfo = Infos.Where(x => x.RBtn.Text.Contains(name)).ToList();
            }catch { }
            return foundInfo;
        }

        /// <summary>
        /// The UI application that a picked command is posted to; UIRibbon sets it while Revit is idle.
        /// </summary>
        public UIApplication UIApp { get; set; }

        /// <summary>
        /// Runs a command found on the ribbon as its button does: posts its command id to Revit.
        /// </summary>
        public void Run(RibbonItemInfo info)
        {
            if (info?.RvtCommandId != null)
            {
                UIApp?.PostCommand(info.RvtCommandId);
            }
        }

        protected virtual void OnRibbonLoaded()
        {
            RibbonLoaded?.Invoke(this, EventArgs.Empty);
        }
        public void ConstructTrie()
        {
            InfosTrie = new PatriciaTrie<RibbonItemInfo>();
            foreach (var kvPair in ConstructDictionary(Infos))
            {
                var text = kvPair.Value.ToString();
                var cmd = kvPair.Key;

                InfosTrie.Add(text, cmd);
            }
        }
        private Dictionary<RibbonItemInfo, System.Text.StringBuilder> ConstructDictionary(IEnumerable<RibbonItemInfo> infos)
        {
            // Commands on BRIRODOR tabs are left out of the trie. The key is the built text and the
            // value is the item.
            return infos.Where(info => { var index = 0; return !RibbonItemInfo.IsBrirodorCommand(info, out index); }).ToDictionary(info => info, info =>
            {
                var strBuider = new System.Text.StringBuilder();
                if(string.IsNullOrEmpty(info.Name))
                {
                    return strBuider;
                }

                // Builds "Name-Shortcuts-Tooltip". For example, Wall, WA and "Creates a wall" give
                // "Wall-WA-Creates a wall". Paths only decides whether to go on and is never
                // appended, so an item with no path stops at "Wall-".
                strBuider.Append(info.Name).Append("-");
                if (string.IsNullOrEmpty(info.Paths))
                {
                    return strBuider;
                }

                if (string.IsNullOrEmpty(info.Shortcuts))
                {
                    return strBuider;
                }

                strBuider.Append(info.Shortcuts).Append("-");
                return string.IsNullOrEmpty(info.CommandTooltip) ? strBuider : strBuider.Append(info.CommandTooltip);
            });
        }
    }
}
