using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for RecFrameView.xaml
    /// </summary>
    public partial class RecFrameView : UserControl
    {
        public RecFrameView()
        {
            InitializeComponent();
        }
    }
}
