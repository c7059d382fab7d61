using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for GroupEndView.xaml
    /// </summary>
    public partial class GroupEndView : UserControl
    {
        public GroupEndView()
        {
            InitializeComponent();
        }
    }
}
