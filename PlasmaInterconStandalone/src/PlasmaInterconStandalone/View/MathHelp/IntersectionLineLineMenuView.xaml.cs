using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for IntersectionLineLineMenuView.xaml: the "IntersectionLineLineFocus" message puts keyboard focus on the
    /// first box, and a box reached by the keyboard has its text selected, so typing replaces a
    /// value or UNKNOWN the solver put there.
    /// </summary>
    public partial class IntersectionLineLineMenuView : UserControl
    {
        public IntersectionLineLineMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "IntersectionLineLineFocus", Line1X1Screen, selectOnFocus: true);
        }
    }
}
