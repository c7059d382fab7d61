using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for PrefSetupView.xaml. The window sends no focus message for the setup
    /// screens, so the view puts keyboard focus on its first box when it is shown; that also makes
    /// it the field the preset keys return focus to.
    /// </summary>
    public partial class PrefSetupView : UserControl
    {
        public PrefSetupView()
        {
            InitializeComponent();
            Loaded += PrefSetupView_Loaded;
        }

        private void PrefSetupView_Loaded(object sender, RoutedEventArgs e)
        {
            KerfWidth.Focus();
            Keyboard.Focus(KerfWidth);
        }
    }
}
