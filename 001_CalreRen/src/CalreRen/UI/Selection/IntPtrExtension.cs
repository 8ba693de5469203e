/*
 * Declares an empty static extension class in the selection namespace.
 */
namespace CalreRen.UI.Selection
{
    public static class IntPtrExtension
    {
    }
}
