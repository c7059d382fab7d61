using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for GroupMenuView.xaml: the "GroupFocus" message puts keyboard focus on
    /// the first box.
    /// </summary>
    public partial class GroupMenuView : UserControl
    {
        public GroupMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "GroupFocus", GroupNameScreen);
        }
    }
}
