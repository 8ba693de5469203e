// Replaces BIM.Net.Win32API.Core's MouseHook (not served by any registry): the global mouse hook; its callers only hold it, and no global hooks exist here.
namespace BIM.Net.Win32API.Core
{
    /// <summary>A global mouse hook. The callers keep one in a property and install nothing through it.</summary>
    public partial class MouseHook
    {
    }
}
