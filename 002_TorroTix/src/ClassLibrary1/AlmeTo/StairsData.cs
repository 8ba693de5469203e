using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalreRen;
using Autodesk.Revit.DB.Structure;
using System.Windows;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using CalreRen.Utility;
using BIM.FamilyHelper;
using BIM.FamilyHelper.Families;
using BIM.FamilyHelper.Configs;
using ClassLibrary1.BrirodorBeamColumn;
using CalreRen.BrirodorBeamColumn;
using ClassLibrary1.PluginForm;
using Color = System.Drawing.Color;
using CalreRen.UI;
using View = Autodesk.Revit.DB.View;
using System.Collections.Concurrent;
using ControlLibrary.MultistageConcrete.Stair;

namespace ClassLibrary1.AlmeTo
{
    /// <summary>
    /// Public but declares no members, so an instance carries no state and offers only what it
    /// inherits from object.
    /// </summary>
    public class StairsData
    {
    }
}
