/*
 * Code-behind for a WPF user control whose left ListView is scrolled from its own selection and
 * from wheel input over a right ListView. Each scroll handler reaches the left list's ScrollViewer
 * the same way: a ListViewAutomationPeer's Scroll pattern is a ScrollViewerAutomationPeer, and
 * that peer's Owner is the ScrollViewer. A third handler widens expander headers.
 */
namespace OkCommand.View {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    using OkCommand.ViewModel;
    using System.Windows.Automation.Peers;
    using System.Runtime.CompilerServices;

    public partial class CategoryView : UserControl {
        public CategoryView() { InitializeComponent(); }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LeftListview_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            var peer  = new ListViewAutomationPeer(this.LeftListview);
            var svap  = (ScrollViewerAutomationPeer)peer.GetPattern(PatternInterface.Scroll);
            var sv    = (ScrollViewer)svap.Owner;
            var lv    = (ListView)peer.Owner;

            // Scrolls only when the ScrollViewer has IsManipulationEnabled set. The item index is
            // passed as the offset, which WPF reads as items when the list scrolls by item and as
            // pixels otherwise.
            if (lv.SelectedItem != null && sv.IsManipulationEnabled) {
              int index = lv.Items.IndexOf(lv.SelectedItem);
              sv.ScrollToVerticalOffset(index);
             
            }

        }


        /// <summary>
        /// A PreviewMouseWheel event is raised just before a MouseWheel event is raised
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RightListview_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            //Force scroll left Listview if mouse over right ListView !!!
            var peer = new ListViewAutomationPeer(this.LeftListview);
            var svap = (ScrollViewerAutomationPeer)peer.GetPattern(PatternInterface.Scroll);
            var svn = (ScrollViewer)svap.Owner;
            int eV = e.Delta;
            // Steps one sixteenth of the viewport per wheel event, whatever the Delta size. For
            // example, a 320 high viewport moves 20. Wheel-up at offset 0 and wheel-down at the
            // bottom do nothing. e.Handled stays false, so the right list still gets the wheel.
            if (svn.ComputedVerticalScrollBarVisibility == Visibility.Visible) {
                var visibleHeight = svn.ViewportHeight;
                var changeOffset = 0.0;
                if (eV >= 0) {
                    if (svn.VerticalOffset != 0) changeOffset = -visibleHeight / 16.0;
                } else {
                    if (svn.VerticalOffset + visibleHeight != svn.ExtentHeight)
                        changeOffset = visibleHeight / 16.0;
                }
                if (changeOffset != 0.0) svn.ScrollToVerticalOffset(svn.VerticalOffset + changeOffset);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStretchedHeaderTemplateLoaded(object sender, RoutedEventArgs e) {
            // Stretches the ContentPresenter hosting this header Border so the header fills the
            // full width.
            var gridExpanderHeader = (Border)sender;
            var cp = gridExpanderHeader.TemplatedParent as ContentPresenter;
            if (cp != null) cp.HorizontalAlignment = HorizontalAlignment.Stretch;
        }
    }
}
