/*
 * Declares an empty static class in the SplitAndExport namespace.
 */
namespace SplitAndExport
{
    static class SplitAndExportData
    {
    }
}
