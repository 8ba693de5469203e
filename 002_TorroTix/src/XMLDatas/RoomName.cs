/*
 * One room label: Handle, Text and Pos, each a string attribute that is left out of the XML when
 * null.
 */
using System.Xml;
using System.Xml.Serialization;

namespace XMLDatas
{
    public class RoomName
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string Handle { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Text { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Pos { get; set; }
    }
}
