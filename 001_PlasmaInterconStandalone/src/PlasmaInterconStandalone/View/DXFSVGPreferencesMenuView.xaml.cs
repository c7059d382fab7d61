using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for DXFSVGPreferencesMenuView.xaml
    /// </summary>
    public partial class DXFSVGPreferencesMenuView : UserControl
    {
        public DXFSVGPreferencesMenuView()
        {
            InitializeComponent();
        }
    }
}
