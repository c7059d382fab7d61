using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for LineMenuView.xaml
    /// </summary>
    public partial class LineMenuView : UserControl
    {
        public LineMenuView()
        {
            InitializeComponent();
        }
    }
}
