/*
 * Holds the state shared by the command, the window and the event handler, including the file list
 * and save flag that the handler reads.
 */
namespace BatchThinBody
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using Autodesk.Revit.DB.Mechanical;
    using Autodesk.Revit.UI;

    public class ThinbodyData
    {
        public ExternalEvent externalEvent;
        public List<string> AllFileName { get; set; }
        public bool save { get; set; }
        public string before { get; set; }
        public string after { get; set; }
        public UIDocument uidoc { get; set; }
        public UIApplication uiapp { get; set; }
        public ThinBodyFrom from { get; set; }

        private ExecuteTransaction setExecute;

        /// <summary>
        /// Read by the handler only before each file opens, so setting it lets the current file
        /// finish first.
        /// </summary>
        public volatile bool canStop = false;        

        private const string MatchVersion = "((?<=Autodesk Revit )20\\d{2})|((?<=Format: )20\\d{2})";
    }
}
