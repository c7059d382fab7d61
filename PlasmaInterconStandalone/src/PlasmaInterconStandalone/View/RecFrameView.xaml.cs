using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for RecFrameView.xaml: a grid of labelled boxes, each bound to the menu's
    /// property of the same name. The "RectFocus" message puts keyboard focus on the first box.
    /// </summary>
    public partial class RecFrameView : UserControl
    {
        public RecFrameView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "RectFocus", RecFramePosXScreen);
        }
    }
}
