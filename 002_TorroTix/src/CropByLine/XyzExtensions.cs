/*
 * Declares a public static class with no members, so it adds no extension methods.
 */
namespace CropByLine
{
    public static class XyzExtensions
    {
    }
}
