// Replaces CGLSReaderWrap, the native DWG reader wrapper: reading the attributes of an exported xml, for this project's callers.
using System.Xml.Linq;

public partial class CGLSReaderWrap
{
    private readonly XDocument m_doc;

    public CGLSReaderWrap()
    {
    }

    /// <summary>A reader over an xml that the reader exported.</summary>
    public CGLSReaderWrap(XDocument doc)
    {
        m_doc = doc;
    }

    /// <summary>The root's attribute, or "" without one.</summary>
    public string Attr(string name)
    {
        return m_doc?.Root?.Attribute(name)?.Value ?? "";
    }
}
