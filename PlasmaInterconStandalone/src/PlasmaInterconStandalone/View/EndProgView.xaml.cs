using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for EndProgView.xaml
    /// </summary>
    public partial class EndProgView : UserControl
    {
        public EndProgView()
        {
            InitializeComponent();
        }
    }
}
