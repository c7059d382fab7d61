using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for NewMenuView.xaml
    /// </summary>
    public partial class NewMenuView : UserControl
    {
        public NewMenuView()
        {
            InitializeComponent();
        }
    }
}
