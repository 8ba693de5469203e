using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

/// <summary>
/// Level look-ups on a document.
/// </summary>
public static class DocumentLevels
{
    /// <summary>
    /// The document's levels, lowest first.
    /// </summary>
    public static List<Level> GetLevels(this Document doc)
    {
        return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
    }
}
