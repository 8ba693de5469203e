/*
 * Describes one column type as a flat set of XML attributes; Model also uses it for its bounding
 * types.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace XMLDatas
{
    public class ColumnType
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Index { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Shape { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Width { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Depth { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Material { get; set; }

        /// <summary>
        /// SectionVertex is a single string attribute, so any list packed into it has to be parsed
        /// by its readers, not by the serializer.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string SectionVertex { get; set; }

    }
}
