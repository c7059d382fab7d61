using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for GroupMenuView.xaml
    /// </summary>
    public partial class GroupMenuView : UserControl
    {
        public GroupMenuView()
        {
            InitializeComponent();
        }
    }
}
