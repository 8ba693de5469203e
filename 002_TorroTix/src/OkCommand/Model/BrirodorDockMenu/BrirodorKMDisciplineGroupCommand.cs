using System.Xml.Serialization;

namespace OkCommand.Model.BrirodorDockMenu
{
    /// <summary>
    /// One Cmd element of a Group: the ribbon button name that the dock menu lists.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class BrirodorKMDisciplineGroupCommand
    {
        [XmlAttribute]
        public string Name { get; set; }
    }
}
