using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for TangentLineArcArcMenuView.xaml: the "TangentLineArcArcFocus" message puts keyboard focus on the
    /// first box, and a box reached by the keyboard has its text selected, so typing replaces a
    /// value or UNKNOWN the solver put there.
    /// </summary>
    public partial class TangentLineArcArcMenuView : UserControl
    {
        public TangentLineArcArcMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "TangentLineArcArcFocus", Circle1XScreen, selectOnFocus: true);
        }
    }
}
