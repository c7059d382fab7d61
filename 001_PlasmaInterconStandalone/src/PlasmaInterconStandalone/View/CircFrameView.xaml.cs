using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for CircFrameView.xaml
    /// </summary>
    public partial class CircFrameView : UserControl
    {
        public CircFrameView()
        {
            InitializeComponent();
        }
    }
}
