/*
 * Switches the active Revit view to a section or plan chosen from a list. JumpToViewSection and
 * JumpToViewPlane each collect the document's non-template views of their types and pass them to
 * Jump. Jump shows their names in a FormJumpView dialog and activates the view whose name matches
 * the chosen text.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ModelingTools
{
    internal class FormJumpUtils
    {

        /// <summary>
        /// 跳转剖视图
        /// </summary>
        /// <param name="uiDoc"></param>
        public static bool JumpToViewSection(UIDocument uiDoc)
        {
            List<View> viewList = (from v in new FilteredElementCollector(uiDoc.Document)
                .OfClass(typeof(View))
                .Cast<Element>()
                .Cast<View>()
                where !v.IsTemplate && (v.ViewType == ViewType.Section
                || v.ViewType == ViewType.Detail)
                select v).ToList();
            bool success = Jump(uiDoc, viewList, "剖视图");
            return success;
        }

        public static bool JumpToViewPlane(UIDocument uiDoc)
        {
            List<View> viewList = (from v in new FilteredElementCollector(uiDoc.Document)
                .OfClass(typeof(View))
                .Cast<Element>()
                .Cast<View>()
                where !v.IsTemplate && (v.ViewType == ViewType.FloorPlan
                || v.ViewType == ViewType.AreaPlan)
                select v).ToList();
            bool success = Jump(uiDoc, viewList, "平面图");
            return success;
        }

        /// <summary>
        /// Returns false only when there are no views to offer, after telling the user; cancelling
        /// the dialog still returns true and leaves the active view unchanged.
        /// </summary>
        private static bool Jump(UIDocument uiDoc, List<View> viewList, string tip)
        {
            List<string> viewNameList = viewList.Select(v => v.Name).ToList();
            if (viewNameList.Count <= 0)
            {
                MessageBox.Show($"无{tip}");
                return false;
            }
            AutoDecorateRooms.FormJumpView fm = new AutoDecorateRooms.FormJumpView(viewNameList, "选择跳转到" + tip + ":");

            // ShowDialog returns a nullable bool here, so comparing with true treats both false
            // and null as a cancel.
            bool bResult = fm.ShowDialog() == true;
            if (bResult)
            {
                // Views are matched by name; if names repeat, the first in collector order wins.
                View activeView = viewList.FirstOrDefault(v => v.Name == fm.cb_Items.Text);
                uiDoc.ActiveView = activeView;
            }
            return true;
        }
    }
}
