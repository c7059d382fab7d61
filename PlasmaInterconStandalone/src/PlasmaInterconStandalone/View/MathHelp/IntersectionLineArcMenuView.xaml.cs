using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for IntersectionLineArcMenuView.xaml: the "IntersectionLineArcFocus" message puts keyboard focus on the
    /// first box, and a box reached by the keyboard has its text selected, so typing replaces a
    /// value or UNKNOWN the solver put there.
    /// </summary>
    public partial class IntersectionLineArcMenuView : UserControl
    {
        public IntersectionLineArcMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "IntersectionLineArcFocus", CircleXScreen, selectOnFocus: true);
        }
    }
}
