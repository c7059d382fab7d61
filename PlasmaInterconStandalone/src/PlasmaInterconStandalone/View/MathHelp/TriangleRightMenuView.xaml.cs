using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for TriangleRightMenuView.xaml: the "TriangleRightFocus" message puts keyboard
    /// focus on the first box, and a box reached by the keyboard has its text selected, so typing
    /// replaces a value or UNKNOWN the solver put there.
    /// </summary>
    public partial class TriangleRightMenuView : UserControl
    {
        public TriangleRightMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "TriangleRightFocus", AXValueScreen, selectOnFocus: true);
        }
    }
}
