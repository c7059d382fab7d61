using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for TangentArcArcMenuView.xaml: the "TangentArcArcFocus" message puts keyboard focus on the
    /// first box, and a box reached by the keyboard has its text selected, so typing replaces a
    /// value or UNKNOWN the solver put there.
    /// </summary>
    public partial class TangentArcArcMenuView : UserControl
    {
        public TangentArcArcMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "TangentArcArcFocus", Circle1XScreen, selectOnFocus: true);
        }
    }
}
