/*
 * Fills a WinForms CheckedListBox with the names of a document's levels, sorted by ascending
 * ProjectElevation, and returns the matching Level objects so a caller can map checked items back
 * to levels.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Microsoft.VisualBasic; // install-package Microsoft.VisualBasic
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using View = Autodesk.Revit.DB.View;
using System.Windows.Forms;
namespace BRIRODORRevit
{
    public static class BrirodorCheckedListBoxExtend
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Level> AddOrderedLevels(this CheckedListBox checkList, Document doc)
        {
            List<Level> result;
            // A null doc fails the type test, so the method returns null without touching the list
            // box.
            bool isNotDocument = !(doc is Document);
            if (isNotDocument)
            {
                result = null;
            }
            else
            {
                List<Level> list = new List<Level>();
                List<Level> list2 = doc.GetMyLevels().OrderBy((Level lv) => lv.ProjectElevation).ToList<Level>();
                foreach (Level level in list2)
                {
                    // A level already collected is skipped, so each name is added once and the
                    // returned list follows the same order as the names added by this call.
                    if (!list.Contains(level))
                    {
                        // Names are trimmed before display, so the text shown can differ from
                        // Level.Name by surrounding spaces.
                        string item = level.Name.Trim();
                        checkList.Items.Add(item);
                        list.Add(level);
                    }
                }
                result = list;
            }
            return result;
        }
    }

}
