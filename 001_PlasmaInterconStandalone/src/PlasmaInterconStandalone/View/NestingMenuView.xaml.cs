using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for NestingMenuView.xaml
    /// </summary>
    public partial class NestingMenuView : UserControl
    {
        public NestingMenuView()
        {
            InitializeComponent();
        }
    }
}
