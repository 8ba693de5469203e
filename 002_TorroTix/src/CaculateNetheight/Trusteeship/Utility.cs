/*
 * Declares the data carriers shared by the external-event code. LinkInfo ties a Document to a list
 * of element ids and a Transform. EEHData bundles the Revit application, UI and document handles,
 * the ExternalEvent, the command data, DTLOptions, element-id lists, two flags and a map from
 * filled-region types to strings. ExternalEventHandler receives an EEHData in its constructor and
 * reads DTLOptions from it once. CompareElement implements IEqualityComparer<Element>.
 */
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using MadMilkman.Ini;
using Microsoft.VisualBasic.Devices;
using FileStream = System.IO.FileStream;
using Document = Autodesk.Revit.DB.Document;
using System.Windows;
using Microsoft.Win32;
using RevitAPIUI = Autodesk.Revit.UI;
using System.IO;
using System.Drawing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Events;
using Color = Autodesk.Revit.DB.Color;
using Path = System.IO.Path;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.DB.Electrical;
using DB = Autodesk.Revit.DB;

namespace CaculateNetheight.Trusteeship
{
    public class LinkInfo
    {
        #region param
        public Document doc { get; set; }
        public List<ElementId> eleIDs { get; set; }
        public Transform linkTransform { get; set; }
        #endregion
    }

    public partial class CompareElement : IEqualityComparer<Element>
    {
    }

    public class EEHData
    {
        /// <summary>
        /// ExternalEventHandler copies this reference when it is built, so replacing it afterwards
        /// does not reach an existing handler.
        /// </summary>
        public DTLOptions DTLOptions { get; set; }
        public ExternalEvent ExternalEvent { get; set; }
        public ExternalCommandData ExternalCommandData { get; set; }
        public UIApplication UIApplication { get; set; }
        public UIDocument UIDocument { get; set; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; set; }
        public Document Document { get; set; }
        /// <summary>
        /// A nested list: each inner list is a separate group of element ids.
        /// </summary>
        public List<List<ElementId>> MLs { get; set; }
        public List<ElementId> TempElements { get; set; }
        public bool IsIdling { get; set; }
        public bool IsTempDelete { get; set; }
        public Dictionary<FilledRegionType, string> FillPartenDic { get; set; }
    }
}
