using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for TangentLineArcMenuView.xaml: the "TangentLineArcFocus" message puts keyboard
    /// focus on the first box, and a box reached by the keyboard has its text selected, so typing
    /// replaces a value or UNKNOWN the solver put there.
    /// </summary>
    public partial class TangentLineArcMenuView : UserControl
    {
        public TangentLineArcMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "TangentLineArcFocus", LineXScreen, selectOnFocus: true);
        }
    }
}
