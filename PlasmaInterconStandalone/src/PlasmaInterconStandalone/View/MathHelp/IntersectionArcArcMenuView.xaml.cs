using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for IntersectionArcArcMenuView.xaml: the "IntersectionArcArcFocus" message puts keyboard focus on the
    /// first box, and a box reached by the keyboard has its text selected, so typing replaces a
    /// value or UNKNOWN the solver put there.
    /// </summary>
    public partial class IntersectionArcArcMenuView : UserControl
    {
        public IntersectionArcArcMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "IntersectionArcArcFocus", Circle1XScreen, selectOnFocus: true);
        }
    }
}
