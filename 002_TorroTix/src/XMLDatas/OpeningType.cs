/*
 * One opening type: Index and the two sizes as doubles, Type and Label as strings, each an XML
 * attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace XMLDatas
{
    public class OpeningType
    {
        /// <summary>
        /// Index is a double, so whole values are written without a decimal point.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public  double Index { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public  string Type { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public  string Label { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public double Width { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public  double Height { get; set; }
    }
}
