using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for NewMenuView.xaml: keyboard focus goes to the file name box when the
    /// view opens.
    /// </summary>
    public partial class NewMenuView : UserControl
    {
        public NewMenuView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            FileName.Focus();
            Keyboard.Focus(FileName);
        }
    }
}
