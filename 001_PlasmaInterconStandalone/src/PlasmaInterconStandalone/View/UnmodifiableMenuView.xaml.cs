using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for UnmodifiableMenuView.xaml
    /// </summary>
    public partial class UnmodifiableMenuView : UserControl
    {
        public UnmodifiableMenuView()
        {
            InitializeComponent();
        }
    }
}
