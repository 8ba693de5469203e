// Replaces CGLSReaderWrap, the native DWG reader wrapper (its table export), for this project's callers.
using System.IO;

/// <summary>
/// The DWG reader. Reading DWG needs the native reader, which is absent here: an export writes no table,
/// says so in its message, and leaves any table already exported beside the drawing as it is.
/// </summary>
public partial class CGLSReaderWrap
{
    /// <summary>
    /// Exports the entities of a type (e.g. "TEXT") of the drawing, up to maxCount rows, with the given
    /// columns, to the xml file xmlFile.
    /// </summary>
    public static void ExportTable(string dwgFile, string layers, string xmlFile, string blocks, out string message, string entityType, int maxCount, string columns)
    {
        message = File.Exists(xmlFile)
            ? "No DWG reader here: the table already exported to " + xmlFile + " is left as it is."
            : "No DWG reader here: " + dwgFile + " was not read.";
    }
}
