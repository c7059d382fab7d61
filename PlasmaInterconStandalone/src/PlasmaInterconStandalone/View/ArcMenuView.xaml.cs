using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for ArcMenuView.xaml: a grid of labelled boxes, each bound to the menu's
    /// property of the same name. The "ArcFocus" message puts keyboard focus on the first box.
    /// </summary>
    public partial class ArcMenuView : UserControl
    {
        public ArcMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "ArcFocus", ArcMidXScreen);
        }
    }
}
