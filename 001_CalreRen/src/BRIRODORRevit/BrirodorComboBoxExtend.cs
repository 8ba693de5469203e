/*
 * Extension methods for WinForms ComboBox: one adds a document's levels ordered by elevation, one
 * sizes the drop-down so the item text fits, and a third runs both. The width step measures the
 * items already in the box, so it must run after they are added, which AddOrderedLevelsAndFitWidth
 * does.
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
using ComboBox = System.Windows.Forms.ComboBox;
using System.Drawing;
namespace BRIRODORRevit
{
    /// <summary>
    /// ComBobox计算文本显示长度（适用于水平排列multiple） 如果其他排列方式需要根据情况修程序集改此类
    /// </summary>
    public static class BrirodorComboBoxExtend
    {
        /// <summary>
        /// Measures every item with the given Graphics and Font. If the sum of all widths is below
        /// the box width, the drop-down is the box width plus 4; otherwise it is the widest item
        /// plus 4, rounded up. Example: items 30 and 40 wide sum to 70, so a 100-wide box gets 104
        /// and a 60-wide box gets 44. An empty box leaves DropDownWidth unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDropDownListWidthFitString(this ComboBox com, Graphics gp, Font font)
        {
            List<double> list = new List<double>();
            bool hasItems = com.Items.Count != 0;
            if (hasItems)
            {
                double num = 0.0;
                foreach (object obj in com.Items)
                {
                    string text = obj.ToString();
                    SizeF sizeF = gp.MeasureString(text, font);
                    double value = (double)sizeF.Width;
                    num += (double)sizeF.Width;
                    list.Add(value);
                }
                if (com.Width > num)
                {
                    com.DropDownWidth = com.Width + 4;
                }
                else
                {
                    com.DropDownWidth = (int)Math.Ceiling(list.Max() + 4.0);
                }
            }
        }

        /// <summary>
        /// Adds trimmed level names in ascending ProjectElevation order and skips a level already
        /// collected, so the returned list lines up with the names this call adds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Level> AddOrderedLevels(this ComboBox com, Document doc)
        {
            List<Level> list = new List<Level>();
            List<Level> list2 = doc.GetMyLevels().OrderBy((Level lv) => lv.ProjectElevation).ToList<Level>();
            foreach (Level level in list2)
            {
                if (!list.Contains(level))
                {
                    string item = level.Name.Trim();
                    com.Items.Add(item);
                    list.Add(level);
                }
            }
            return list;
        }

        /// <summary>
        /// 调用此方法相当于上述两个方法的叠加
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Level> AddOrderedLevelsAndFitWidth(this ComboBox com, Document doc, Graphics gp, Font font)
        {
            // Adding comes first so that the width step also measures the new level names.
            List<Level> result = com.AddOrderedLevels(doc);
            com.SetDropDownListWidthFitString(gp, font);
            return result;
        }
    }

}
