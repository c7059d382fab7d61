using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for ArcMenuView.xaml
    /// </summary>
    public partial class ArcMenuView : UserControl
    {
        public ArcMenuView()
        {
            InitializeComponent();
        }
    }
}
