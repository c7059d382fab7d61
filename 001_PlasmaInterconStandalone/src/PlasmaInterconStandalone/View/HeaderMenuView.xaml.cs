using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for HeaderMenuView.xaml
    /// </summary>
    public partial class HeaderMenuView : UserControl
    {
        public HeaderMenuView()
        {
            InitializeComponent();
        }
    }
}
