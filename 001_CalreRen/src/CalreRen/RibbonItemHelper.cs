/*
 * Extension methods that reach from a Revit API ribbon button to the Autodesk.Windows ribbon item
 * behind it, by reading the button's Item property through reflection. SetShortCut registers a
 * keyboard shortcut through AdUiFrameworkServices, using the native item's Id as both command name
 * and metadata. SetVideoHelp sets VideoId on the native item's RibbonToolTip and assigns that
 * tooltip back to the item. Both return false when the native item cannot be obtained, and
 * SetShortCut also returns false when registration throws.
 */
using System;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using UIFrameworkServices;
using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace
namespace CalreRen
{
    public static class RibbonItemHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetShortCut(this Autodesk.Revit.UI.RibbonButton btn, string key)
        {
            // A null Item value means there is no native item, so no shortcut is registered.
            var nativeitem = btn.GetType().GetProperty("Item").GetValue(btn, null);
            if (nativeitem != null)
            {
                return SetShortCut((Autodesk.Windows.RibbonItem) nativeitem, key);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetVideoHelp(this Autodesk.Revit.UI.RibbonButton btn, string videopath)
        {
            Autodesk.Windows.RibbonItem ribbonItem = GetRibbonItem2(btn);
            if (ribbonItem == null)
                return false;
            RibbonToolTip ribbonToolTip = ribbonItem.ToolTip as RibbonToolTip;
            if (ribbonToolTip == null)
                return false;
            // An unchanged VideoId returns true without touching the tooltip.
            if (ribbonToolTip.VideoId == videopath)
            {
                return true;
            }
            // SetRibbonItemToolTip fetches the native item again and assigns this tooltip object
            // to its ToolTip property.
            ribbonToolTip.VideoId = videopath;
            SetRibbonItemToolTip(btn, ribbonToolTip);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Autodesk.Windows.RibbonItem GetRibbonItem2(Autodesk.Revit.UI.RibbonItem btn)
        {
            var nativeitem = btn.GetType().GetProperty("Item").GetValue(btn, null);
            var nativeitem2 = (Autodesk.Windows.RibbonItem) nativeitem;
            return nativeitem2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetRibbonItemToolTip(Autodesk.Revit.UI.RibbonItem item, RibbonToolTip toolTip)
        {
            Autodesk.Windows.RibbonItem ribbonItem = GetRibbonItem2(item);
            if (ribbonItem != null)
            {
                ribbonItem.ToolTip = toolTip;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool SetShortCut(this Autodesk.Windows.RibbonItem commandItem, string key)
        {
            var tab = ComponentManager.Ribbon.FindTab("aa");
            Autodesk.Windows.RibbonPanel ribbonPanel = new Autodesk.Windows.RibbonPanel();

            if (null != commandItem)
            {
                var keyConverter = new System.Windows.Input.KeyConverter();

                // The Id is passed as both the target command name and the metadata, so changing
                // the Id changes what the shortcut targets; RibbonMenu sets it from an AltId
                // attribute.
                string text = commandItem.Id;

                ShortcutItem shortcutItem = null;

                // Any exception thrown by the key conversion or by AddShortcut is swallowed, and
                // the method returns false.
                try
                {
                    // Add shortcut
                    shortcutItem = AdUiFrameworkServices.AddShortcut(
                        // Shortcut guid
                        new Guid(),
                        // Shortcut sequence
                        key, KeyBinding.AcceleratorSequenceType.ACCEL, text,
                        // Converted shortcut key
                        (System.Windows.Input.Key) keyConverter.ConvertFrom($"\u001c{key}"),
                        "",
                        // Dispatcher name: "CUI_CMD_DISPATCHER"
                        KeyBinding.DispatcherType.CUI_CMD_DISPATCHER,
                        // True
                        true,
                        // Target Command Name
                        text,
                        // Target Metadata
                        text);
                    return true;
                }
                catch (Exception)
                {
                }
                return false;
            }
            return false;
        }
    }
}
