using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for InsertMenuView.xaml
    /// </summary>
    public partial class InsertMenuView : UserControl
    {
        public InsertMenuView()
        {
            InitializeComponent();
        }
    }
}
