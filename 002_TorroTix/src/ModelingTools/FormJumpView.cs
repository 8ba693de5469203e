/*
 * Builds a fixed-size, centred WPF dialog in code. It shows a prompt, a read-only drop-down of the
 * given names with the first one preselected, and OK/Cancel buttons; the choice stays readable
 * through cb_Items after the window closes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace AutoDecorateRooms
{
    /// <summary>
    /// 视图跳转: a small window that offers the view names in a drop-down; 确定 closes it with
    /// DialogResult true, 取消 with false.
    /// </summary>
    public class FormJumpView : Window
    {
        public ComboBox cb_Items;

        public FormJumpView(List<string> items, string tip)
        {
            Title = "视图跳转";
            Width = 300;
            Height = 150;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ResizeMode = ResizeMode.NoResize;
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = tip });
            cb_Items = new ComboBox { ItemsSource = items, IsEditable = false, Margin = new Thickness(0, 5, 0, 5) };
            // With an empty list nothing is selected and SelectedIndex stays at -1.
            if (items.Count > 0) cb_Items.SelectedIndex = 0;
            panel.Children.Add(cb_Items);
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            // IsDefault lets Enter trigger this button.
            Button ok = new Button { Content = "确定", Width = 60, IsDefault = true };
            // Setting DialogResult closes a window opened with ShowDialog, which then returns
            // true.
            ok.Click += (s, e) => DialogResult = true;
            // IsCancel needs no handler: Esc or a click closes the dialog with DialogResult false.
            Button cancel = new Button { Content = "取消", Width = 60, IsCancel = true, Margin = new Thickness(5, 0, 0, 0) };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
