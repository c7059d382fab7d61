using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace PlasmaInterconStandalone.View.EventList
{
    /// <summary>
    /// The plasma event list: one row per event of the window's DataSet, showing its number and
    /// text in its FontColor on its BackgroundColor. Its DataContext is the window's view model.
    /// Clicks are passed on to the window, with the row (a ContentControl whose Tag is the event
    /// number) or the group button as sender.
    /// </summary>
    public partial class PlasmaEventList : UserControl
    {
        public PlasmaEventList()
        {
            InitializeComponent();
        }

        private void Event_Click(object sender, MouseButtonEventArgs e)
        {
            MainWindow.mainWindow.Event_Click(sender, e);
        }

        private void Event_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A quick second click on a group's + or - button only expands or collapses it.
            if (IsInsideButton(e.OriginalSource as DependencyObject, sender as DependencyObject))
            {
                return;
            }
            MainWindow.mainWindow.Event_DoubleClick(sender, e);
        }

        private void Expand_Group_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.Expand_Group_Click(sender, e);
            e.Handled = true;
        }

        private void Collapse_Group_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.Collapse_Group_Click(sender, e);
            e.Handled = true;
        }

        private static bool IsInsideButton(DependencyObject element, DependencyObject row)
        {
            while (element != null && element != row)
            {
                if (element is ButtonBase)
                {
                    return true;
                }
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return false;
        }
    }
}
