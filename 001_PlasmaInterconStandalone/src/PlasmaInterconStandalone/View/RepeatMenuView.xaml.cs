using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for RepeatMenuView.xaml
    /// </summary>
    public partial class RepeatMenuView : UserControl
    {
        public RepeatMenuView()
        {
            InitializeComponent();
        }
    }
}
