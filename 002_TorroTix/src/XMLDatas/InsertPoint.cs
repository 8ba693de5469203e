/*
 * Wraps a single InsertPosition string, written as an XML attribute.
 */
using System.Xml;
using System.Xml.Serialization;

namespace XMLDatas
{
    public class InsertPoint
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string InsertPosition { get; set; }
    }
}
