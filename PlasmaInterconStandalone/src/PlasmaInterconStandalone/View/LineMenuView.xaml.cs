using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for LineMenuView.xaml: the "LineFocus" message puts keyboard focus on
    /// the first box.
    /// </summary>
    public partial class LineMenuView : UserControl
    {
        public LineMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "LineFocus", LineEndXScreen);
        }
    }
}
