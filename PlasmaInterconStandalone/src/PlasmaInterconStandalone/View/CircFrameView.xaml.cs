using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for CircFrameView.xaml: a grid of labelled boxes, each bound to the menu's
    /// property of the same name. The "CircFocus" message puts keyboard focus on the first box.
    /// </summary>
    public partial class CircFrameView : UserControl
    {
        public CircFrameView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "CircFocus", CircFrameCentPosXScreen);
        }
    }
}
