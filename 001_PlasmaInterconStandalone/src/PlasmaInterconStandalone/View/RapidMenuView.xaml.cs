using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for RapidMenuView.xaml
    /// </summary>
    public partial class RapidMenuView : UserControl
    {
        public RapidMenuView()
        {
            InitializeComponent();
        }
    }
}
