using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for MathHelpMenuView.xaml
    /// </summary>
    public partial class MathHelpMenuView : UserControl
    {
        public MathHelpMenuView()
        {
            InitializeComponent();
        }
    }
}
