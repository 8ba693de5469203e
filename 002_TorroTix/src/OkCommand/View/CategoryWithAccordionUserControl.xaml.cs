namespace OkCommand.View {
    using System.Windows;
    using System.Windows.Controls;
    
    using System.Windows.Automation.Peers;

    using OkCommand.ViewModel;
    using System.Runtime.CompilerServices;

    public partial class CategoryWithAccordionUserControl : UserControl {

     }
}
