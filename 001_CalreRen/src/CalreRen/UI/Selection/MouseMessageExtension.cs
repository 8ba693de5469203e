/*
 * Declares an empty static class in the selection namespace; it has no members yet.
 */
using System.Windows.Interop;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace CalreRen.UI.Selection
{
    public static class MouseMessageExtension
    {
    }
}
