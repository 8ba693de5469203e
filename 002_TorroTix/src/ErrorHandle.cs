/*
 * Shows an exception's message followed by its stack trace in a WPF message box with the given
 * title, an OK button and an information icon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRIRODOR.DataDAC;
using BRIRODOR.Tools;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System.Windows.Forms;

public class ErrorHandle
{
  public static void Show(string title, Exception ex) 
  {
    System.Windows.MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace, title, MessageBoxButton.OK, MessageBoxImage.Information);
  }
}
