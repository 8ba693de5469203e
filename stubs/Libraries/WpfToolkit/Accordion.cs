// Replaces the WPF Toolkit's Accordion (System.Windows.Controls.Layout.Toolkit): compile-only, WPF does not run here.
namespace System.Windows.Controls
{
    public class Accordion : ItemsControl
    {
        public object SelectedItem { get; set; }
    }

    public class AccordionItem : HeaderedContentControl
    {
        public bool IsSelected { get; set; }
    }
}
