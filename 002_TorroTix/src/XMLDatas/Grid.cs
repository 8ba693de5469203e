/*
 * Holds one grid as XML attributes, with SPt and EPt text next to Center, Radius, SAngle and
 * EAngle, so one class covers every Shape value the writer uses.
 */
using System.Xml;
using System.Xml.Serialization;

namespace XMLDatas
{
    public class Grid
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string Handle { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Shape { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string SPt { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string EPt { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Name { get; set; }

        /// <summary>
        /// Pos is a double here, while Column, Opening and RoomName keep Pos as a string.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public double Pos { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Center { get; set; }

        /// <summary>
        /// Numeric fields that a shape does not use still serialize, as 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public double Radius { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double SAngle { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double EAngle { get; set; }
    }
}
