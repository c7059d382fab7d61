using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for MirrorMenuView.xaml
    /// </summary>
    public partial class MirrorMenuView : UserControl
    {
        public MirrorMenuView()
        {
            InitializeComponent();
        }
    }
}
