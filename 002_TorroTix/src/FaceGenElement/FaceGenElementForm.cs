/*
 * Fills the element-generation dialog from FaceGenElementManager's singleton state, shows debug
 * values in a Revit TaskDialog or appends them to a text file, and limits interactive picking to
 * dimensions. ReadData runs once per control: it takes the part of the control's name after the
 * first underscore to decide which manager value to read, so the manager must already hold its
 * settings before the dialog is populated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using TaskDialog = Autodesk.Revit.UI.TaskDialog;

namespace FaceGenElement
{
    internal static class WindowsFormMethods
    {
        /// <summary>
        /// Chooses a branch by name and control type; a control that matches no branch is left
        /// untouched. If the name has no underscore, IndexOf returns -1, so the suffix is the whole
        /// name.
        /// </summary>
        public static void ReadData(this Control control, System.Windows.Forms.Form form)
        {
            string name = control.Name;

            if (name.Contains("comboBox") && control is ComboBox)
            {
                // For "comboBox_Level2" the suffix is "Level2", the digits after "Level" give
                // index 2, and the combo shows GetLevelByIndex(2). A suffix that is exactly
                // "Level" fails the length test and is skipped, while a non-numeric tail makes
                // Convert.ToInt32 throw.
                string strLimit = name.Substring(name.IndexOf('_') + 1);
                if (strLimit.Length > 5 && strLimit.Substring(0, 5) == "Level")
                {
                    int nIndex = Convert.ToInt32(strLimit.Substring(5));
                    control.Text = FaceGenElementManager.GetInstance().GetLevelByIndex(nIndex);
                }
            }

            else if (name.Contains("textBox") && control is TextBox)
            {
                // Same pattern as the combo boxes: "textBox_Limit3" reads limit 3 and shows it
                // using the value's default ToString formatting.
                string strLimit = name.Substring(name.IndexOf('_') + 1);
                if (strLimit.Length > 5 && strLimit.Substring(0, 5) == "Limit")
                {
                    int nIndex = Convert.ToInt32(strLimit.Substring(5));
                    control.Text =
                        FaceGenElementManager.GetInstance().GetLimitByIndex(nIndex).ToString();
                }
            }

            else if (name.Contains("checkBox") && control is CheckBox)
            {
                // Only these three exact suffixes are handled; any other check box keeps its
                // designer state.
                if (name.Substring(name.IndexOf('_') + 1) == "SpotCoord")
                    (control as CheckBox).Checked = FaceGenElementManager.GetInstance().GetSpotCoordState();
                else if (name.Substring(name.IndexOf('_') + 1) == "Generate")
                    (control as CheckBox).Checked = FaceGenElementManager.GetInstance().GetGenerateState();
                else if (name.Substring(name.IndexOf('_') + 1) == "OrganizeParameter")
                    (control as CheckBox).Checked = FaceGenElementManager.GetInstance().GetOrganizeParamState();
            }
            else if (name.Contains("radioButton"))
            {
                // The name test alone admits any control type, so a control named like a radio
                // button that is not one returns here without change.
                RadioButton Button = (control as RadioButton);
                if(Button == null)
                {
                    return;
                }
                StandardType type = FaceGenElementManager.GetInstance().GetStandardType();
                // The suffix keeps its inner underscore, so "radioButton_Standard_Button1" yields
                // "Standard_Button1". Each branch only ever sets Checked to true, and a button
                // whose value does not match keeps its current state; with the default AutoCheck,
                // WinForms clears the other radio buttons in the same container.
                if (name.Substring(name.IndexOf('_') + 1) == "Standard_Button1" && type == StandardType.SumNet)
                    Button.Checked = true;
                else if (name.Substring(name.IndexOf('_') + 1) == "Standard_Button2" && type == StandardType.SuperNet)
                    Button.Checked = true;
                else if (name.Substring(name.IndexOf('_') + 1) == "Standard_Button3" && type == StandardType.HyperNet)
                    Button.Checked = true;
                else if (name.Substring(name.IndexOf('_') + 1) == "Position_Button1" &&
                         FaceGenElementManager.GetInstance().GetHostPosition() == PositionType.NegativeOne)
                    Button.Checked = true;
                else if (name.Substring(name.IndexOf('_') + 1) == "Position_Button2" &&
                         FaceGenElementManager.GetInstance().GetHostPosition() == PositionType.MinusOne)
                    Button.Checked = true;
                else if (name.Substring(name.IndexOf('_') + 1) == "Rotation_Button1" &&
                         FaceGenElementManager.GetInstance().GetHostRotation() == RotationType.Zero)
                    Button.Checked = true;
                else if (name.Substring(name.IndexOf('_') + 1) == "Rotation_Button2" &&
                         FaceGenElementManager.GetInstance().GetHostRotation() == RotationType.Ninety)
                    Button.Checked = true;
                else if (name.Substring(name.IndexOf('_') + 1) == "Rotation_Button3" &&
                         FaceGenElementManager.GetInstance().GetHostRotation() == RotationType.OneEighty)
                    Button.Checked = true;
                else if (name.Substring(name.IndexOf('_') + 1) == "Rotation_Button4" &&
                         FaceGenElementManager.GetInstance().GetHostRotation() == RotationType.TwoSeventy)
                    Button.Checked = true;
            }
        }
    }

    internal static class AssistMethods
    {
        /// <summary>
        /// Shows the text in a Revit TaskDialog with a fixed title; the int and double overloads
        /// below do the same with the value's ToString.
        /// </summary>
        public static void Show(this string str)
        {
            TaskDialog dialog = new TaskDialog("测试");
            dialog.MainContent = str;
            dialog.Show();
        }

        public static void Show(this int a)
        {
            TaskDialog dialog = new TaskDialog("测试");
            dialog.MainContent = a.ToString();
            dialog.Show();
        }

        public static void Show(this double db)
        {
            TaskDialog dialog = new TaskDialog("测试");
            dialog.MainContent = db.ToString();
            dialog.Show();
        }

        public static void Show(this List<string> strList)
        {
            // Each entry is followed by a newline, including the last one, and the whole list
            // appears in a single dialog; an empty list shows an empty dialog.
            string str = "";
            strList.ForEach(s => str = str + s + "\n");
            str.Show();
        }

        public static void Download(this string str)
        {
            // The relative path resolves against the process's current working directory, and
            // append mode creates the file if it is missing, so repeated calls keep adding lines
            // across runs.
            System.IO.StreamWriter sw = new System.IO.StreamWriter("tempData.txt",true);
            sw.WriteLine(str);
            sw.Flush();
            sw.Close();
        }

        public static void Download(this List<string> strList)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter("tempData.txt", true);
            strList.ForEach(s => sw.WriteLine(s));
            sw.Flush();
            sw.Close();
        }

        public static void Download(this List<XYZ> points)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter("tempData.txt", true);
            // Writes one point per line as X,Y,Z, using the current culture's number format.
            points.ForEach(pt => sw.WriteLine(pt.X + "," + pt.Y + "," + pt.Z));
            sw.Flush();
            sw.Close();
        }

        public static void Download(this List<Curve> curves)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter("tempData.txt", true);
            List<XYZ> pts = new List<XYZ>();
            // Each curve is tessellated into Revit's point approximation, and all points are
            // written in curve order with no separator between curves.
            curves.ForEach(c => pts.AddRange(c.Tessellate()));
            pts.ForEach(pt => sw.WriteLine(pt.X + "," + pt.Y + "," + pt.Z));
            sw.Flush();
            sw.Close();
        }

    }

    class DimensionSelectFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            // Only elements in the Dimensions category are accepted; elements without a category
            // are rejected.
            if (elem.Category != null && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Dimensions)
                return true;
            else
                return false;
        }
        /// <summary>
        /// References are never filtered, so any reference on an allowed element passes.
        /// </summary>
        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
