/*
 * Code-behind for an accordion user control: the constructor only loads its XAML, and
 * DisciplineName is a plain property that raises no change notification.
 */
namespace OkCommand.View {
    using System.Windows;
    using System.Windows.Controls;
    
    using System.Windows.Automation.Peers;

    using OkCommand.ViewModel;
    using System.Runtime.CompilerServices;

    public partial class CategoryWithAccordionUserControl : UserControl {
        public CategoryWithAccordionUserControl() { InitializeComponent(); }

        /// <summary>The discipline whose groups the accordion shows.</summary>
        public string DisciplineName { get; set; }

     }
}
