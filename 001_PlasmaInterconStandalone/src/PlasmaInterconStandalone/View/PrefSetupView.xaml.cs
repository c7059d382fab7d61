using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for PrefSetupView.xaml
    /// </summary>
    public partial class PrefSetupView : UserControl
    {
        public PrefSetupView()
        {
            InitializeComponent();
        }
    }
}
