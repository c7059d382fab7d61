using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for MirrorMenuView.xaml: a grid of labelled boxes, each bound to the
    /// menu's property of the same name. The "MirrorFocus" message puts keyboard focus on the first
    /// box.
    /// </summary>
    public partial class MirrorMenuView : UserControl
    {
        public MirrorMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "MirrorFocus", StartEventScreen);
        }
    }
}
