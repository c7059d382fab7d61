using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for SetupView.xaml. The window sends no focus message for the setup
    /// screens, so the view puts keyboard focus on its first box when it is shown; that also makes
    /// it the field the preset keys return focus to.
    /// </summary>
    public partial class SetupView : UserControl
    {
        public SetupView()
        {
            InitializeComponent();
            Loaded += SetupView_Loaded;
        }

        private void SetupView_Loaded(object sender, RoutedEventArgs e)
        {
            BackColor.Focus();
            Keyboard.Focus(BackColor);
        }
    }
}
