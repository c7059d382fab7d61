using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for HeaderMenuView.xaml: keyboard focus goes to the first box when the
    /// view opens.
    /// </summary>
    public partial class HeaderMenuView : UserControl
    {
        public HeaderMenuView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            FileNameScreen.Focus();
            Keyboard.Focus(FileNameScreen);
            FileNameScreen.SelectAll();
        }
    }
}
