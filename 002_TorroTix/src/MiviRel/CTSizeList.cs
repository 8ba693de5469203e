/*
 * Declares an empty internal class with no members or state.
 */
namespace MiviRel
{
    class CTSizeList
    {
    }
}
