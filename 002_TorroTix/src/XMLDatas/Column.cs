/*
 * Plain data for one column, which XmlSerializer writes as the attributes of a Column element.
 */
using System.Xml;
using System.Xml.Serialization;

namespace XMLDatas
{
    public class Column
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string Handle { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Shape { get; set; }

        /// <summary>
        /// Pos is held as text; its format is whatever the caller puts in, and the serializer does
        /// not check it.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string Pos { get; set; }

        /// <summary>
        /// Double attributes are always written, so an unset size appears as 0, while string
        /// properties left null are omitted.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public double Depth { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Width { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Height { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Rotation { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Material { get; set; }


        [System.Xml.Serialization.XmlAttribute()]
        public double S { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string OpenLineType { get;  set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string OpenDirPts { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string WDBH { get; set; }
         /// <summary>
         /// TypeIndex is a double, so a whole index such as 3 is written as "3".
         /// </summary>
         [System.Xml.Serialization.XmlAttribute()]
        public double TypeIndex { get; set; }
    }
}
