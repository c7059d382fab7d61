using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for RotateMenuView.xaml
    /// </summary>
    public partial class RotateMenuView : UserControl
    {
        public RotateMenuView()
        {
            InitializeComponent();
        }
    }
}
