/*
 * Declares StairsData in this namespace; the class is empty and so holds no stair values or
 * behaviour.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalreRen;
using Autodesk.Revit.DB.Structure;
using System.Windows;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using View = Autodesk.Revit.DB.View;
using System.Collections.Concurrent;

namespace ClassLibrary1.AlmeTo
{
    public class StairsData
    {
    }
}
