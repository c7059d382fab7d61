using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for RotateMenuView.xaml: a grid of labelled boxes, each bound to the
    /// menu's property of the same name. The "RotateFocus" message puts keyboard focus on the first
    /// box.
    /// </summary>
    public partial class RotateMenuView : UserControl
    {
        public RotateMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "RotateFocus", StartEventScreen);
        }
    }
}
