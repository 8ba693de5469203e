/*
 * One wall as XML attributes, with SPt and EPt text beside Center, Radius, SAngle and EAngle, so
 * one class serves each Shape value.
 */
using System.Xml;
using System.Xml.Serialization;

namespace XMLDatas
{
    public class Wall
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string Handle { get; set; }

        /// <summary>
        /// Wall has both Handle and Id strings; the serializer treats them as two unrelated
        /// attributes.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string Id { get; set; }

        /// <summary>
        /// Shape is a double here, unlike the string Shape on Column and Grid.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public double Shape { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string SPt { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string EPt { get; set; }

        /// <summary>
        /// Len is stored rather than computed from SPt and EPt, so it stays whatever the writer
        /// set.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public double Len { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double LeftW { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double RightW { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Height { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Usage { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Material { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double TypeIndex { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Center { get; set; }

        /// <summary>
        /// Radius and the angles serialize as 0 when unused.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public double Radius { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double SAngle { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double EAngle { get; set; }
    }
}
