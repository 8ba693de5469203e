/*
 * Holds one Revit command's name, id, shortcuts and ribbon path as XML attributes. RibbonItemInfo
 * loads a list of these through XmlIRevitCmdDataServices and looks up shortcuts and paths by
 * CommandId, ignoring case.
 */
using Autodesk.Revit.UI;
using System.Xml.Serialization;
using Newtonsoft.Json;
using OkCommand.Services;

namespace OkCommand.Model
{
    [XmlType(AnonymousType = true)]
    public class RevitCommandInfo
    {
        private string _commandName;
        private string _commandId;
        private string _shortcuts;
        /// <summary>
        /// Paths is split on '&gt;', and the helpers read the first segment as the tab name.
        /// </summary>
        private string _paths;

        [XmlAttribute]
        public string CommandName
        {
            get { return _commandName; }
            set { _commandName = value; }
        }

        [XmlAttribute]
        public string CommandId
        {
            get { return _commandId; }
            set { _commandId = value; }
        }

        [XmlAttribute]
        public string Shortcuts
        {
            get { return _shortcuts; }
            set { _shortcuts = value; }
        }
        [XmlAttribute]
        public string Paths
        {
            get { return _paths; }
            set { _paths = value; }
        }
    }
}
