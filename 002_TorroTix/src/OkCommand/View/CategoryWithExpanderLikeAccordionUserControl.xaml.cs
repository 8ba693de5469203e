/*
 * Code-behind for an expander-style accordion user control that loads its XAML and stretches each
 * header's ContentPresenter once the header Border loads.
 */
namespace OkCommand.View {
    using System.Windows;
    using System.Windows.Controls;
    using OkCommand.ViewModel;
    using System.Runtime.CompilerServices;

    public partial class CategoryWithExpanderLikeAccordionUserControl : UserControl {
        public CategoryWithExpanderLikeAccordionUserControl() { InitializeComponent(); }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStretchedHeaderTemplateLoaded(object sender, RoutedEventArgs e) {
            var gridExpanderHeader = (Border)sender;
            // The as-cast yields null when the Border's templated parent is not a
            // ContentPresenter, and the width is then left unchanged.
            var cp = gridExpanderHeader.TemplatedParent as ContentPresenter;
            if (cp != null) cp.HorizontalAlignment = HorizontalAlignment.Stretch;
        }
    }
}
