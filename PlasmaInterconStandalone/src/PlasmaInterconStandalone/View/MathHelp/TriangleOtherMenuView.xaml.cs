using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for TriangleOtherMenuView.xaml: the "TriangleOtherFocus" message puts keyboard
    /// focus on the first box, and a box reached by the keyboard has its text selected, so typing
    /// replaces a value or UNKNOWN the solver put there.
    /// </summary>
    public partial class TriangleOtherMenuView : UserControl
    {
        public TriangleOtherMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "TriangleOtherFocus", AXValueScreen, selectOnFocus: true);
        }
    }
}
