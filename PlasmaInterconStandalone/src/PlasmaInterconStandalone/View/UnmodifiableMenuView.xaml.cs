using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for UnmodifiableMenuView.xaml: the "UnmodifiableFocus" message puts
    /// keyboard focus on the first box, which the Move Start keys then give focus back to.
    /// </summary>
    public partial class UnmodifiableMenuView : UserControl
    {
        public UnmodifiableMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "UnmodifiableFocus", GroupNameScreen);
        }
    }
}
