/*
 * Provides two UI helpers. One finds the screen corner of the active view's window. The other
 * restores a WinForms control's stored value, using a key built from the project, form and control
 * names. The restore keeps the control's current value when the stored one gives empty text or no
 * selection.
 */
using System;
using System.Linq;
using System.Drawing;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Mechanical;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Architecture;
using System.Security.Cryptography;

namespace LorraVia
{
    #region MyMethods

    public class MyMethods
    {   
        /// <summary>
        /// 获取当前视图左上角坐标
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <returns></returns>
        public static System.Drawing.Point GetLeftZoomCorner(UIDocument uiDoc)
        {
            // Open views are matched by integer id. First throws when the active view has no open
            // UI view, so a caller that may run without one needs a catch.
            UIView sview = uiDoc.GetOpenUIViews().Where(v => v.ViewId.IntegerValue == uiDoc.Document.ActiveView.Id.IntegerValue).First();
            Autodesk.Revit.DB.Rectangle rectangle = sview.GetWindowRectangle();
            return new System.Drawing.Point(rectangle.Left, rectangle.Top);
        }
    }
    #endregion
    internal static class WindowsFormMethods
    {
        /// <summary>
        /// 获取Control控件对应的配置文件路径
        /// </summary>
        /// <param name="control"></param>
        /// <param name="form"></param>
        public static void ReadData(this System.Windows.Forms.Control control, System.Windows.Forms.Form form)
        {
            // The key prefix is the project text followed by the form name, and each lookup
            // appends the control name.
            string code = HelpClass.GetProject() + form.Name;
            if (control is System.Windows.Forms.ComboBox)
            {
                System.Windows.Forms.ComboBox c = (System.Windows.Forms.ComboBox)control;
                int num =  c.SelectedIndex;
                c.SelectedIndex = Convert.ToInt32(HelpClass.ReadDataSysFile(code + control.Name));
                // A stored index that leaves no selection falls back to the index held before.
                if(c.SelectedIndex == -1) c.SelectedIndex = num;
            }
            if (control is System.Windows.Forms.TextBox)
            {
                System.Windows.Forms.TextBox c = (System.Windows.Forms.TextBox)control;
                string str = c.Text;
                c.Text = Convert.ToString(HelpClass.ReadDataSysFile(code + control.Name));
                if (c.Text.Length == 0) c.Text = str;
            }
            if(control is System.Windows.Forms.CheckBox)
            {
                System.Windows.Forms.CheckBox c = (System.Windows.Forms.CheckBox)control;
                // Check boxes and radio buttons are checked only when the stored value converts to
                // 1.
                c.Checked = Convert.ToInt32(HelpClass.ReadDataSysFile(code + control.Name)) == 1 ? true : false;
            }
            if (control is System.Windows.Forms.RadioButton)
            {
                System.Windows.Forms.RadioButton c = (System.Windows.Forms.RadioButton)control;
                c.Checked = Convert.ToInt32(HelpClass.ReadDataSysFile(code + control.Name)) == 1 ? true : false;
            }
        }
    }
}
