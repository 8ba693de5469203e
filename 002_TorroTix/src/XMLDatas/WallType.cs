/*
 * One wall type with Index, Width and Material, all written as attributes of a WallType element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace XMLDatas
{
    public class WallType
    {
        [System.Xml.Serialization.XmlAttribute()]
        public double Index { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public double Width { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Material { get; set; }
    }
}
