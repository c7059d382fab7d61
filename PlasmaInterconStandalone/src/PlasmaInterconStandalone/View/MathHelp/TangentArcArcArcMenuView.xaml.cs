using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for TangentArcArcArcMenuView.xaml: the "TangentArcArcArcFocus" message puts keyboard focus on the
    /// first box, and a box reached by the keyboard has its text selected, so typing replaces a
    /// value or UNKNOWN the solver put there.
    /// </summary>
    public partial class TangentArcArcArcMenuView : UserControl
    {
        public TangentArcArcArcMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "TangentArcArcArcFocus", Circle1XScreen, selectOnFocus: true);
        }
    }
}
