/*
 * One opening as flat XML attributes: the sizes and Sill as doubles, and position and direction
 * data as strings.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace XMLDatas
{
    public class Opening
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string Handle { get; set; }

        /// <summary>
        /// HostId is text, so an id has to be turned into a string before export.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string HostId { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Width { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Height { get; set; }

        /// <summary>
        /// Sill, Width and Height are always written, with 0 when unset.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public double Sill { get; set; }
        
        [System.Xml.Serialization.XmlAttribute()]
        public string OpenDir { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Pos { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double TypeIndex { get; set; }


        [System.Xml.Serialization.XmlAttribute()]
        public string OpeningPt1 { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string OpeningPt2 { get; set; }        

        /// <summary>
        /// XmlSerializer uses the property name as the attribute name, so this attribute is spelled
        /// ptLabel, lower case first.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string ptLabel { get; set; }
    }
}
