using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for RapidMenuView.xaml: the "RapidFocus" message puts keyboard focus on
    /// the first box.
    /// </summary>
    public partial class RapidMenuView : UserControl
    {
        public RapidMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "RapidFocus", RapidEndXScreen);
        }
    }
}
