using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for RepeatMenuView.xaml: a grid of labelled boxes, each bound to the
    /// menu's property of the same name. The "RepeatFocus" message puts keyboard focus on the first
    /// box.
    /// </summary>
    public partial class RepeatMenuView : UserControl
    {
        public RepeatMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "RepeatFocus", StartEventScreen);
        }
    }
}
