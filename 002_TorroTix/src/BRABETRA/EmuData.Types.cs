namespace BRABETRA
{
    /// <summary>
    /// The external event that a FormData carries to its delete-list window.
    /// </summary>
    public class EventEmu
    {
    }

    /// <summary>
    /// The window that lists the elements to delete (FormData.f).
    /// </summary>
    public class FormDeleteList : System.Windows.Forms.Form
    {
    }
}
