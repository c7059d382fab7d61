using System.Windows.Controls;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for NestingMenuView.xaml: a grid of labelled boxes, each bound to the
    /// menu's property of the same name (the part rows to the properties of the menu's
    /// NestingItems). The "NestFocus" message puts keyboard focus on the first box.
    /// </summary>
    public partial class NestingMenuView : UserControl
    {
        public NestingMenuView()
        {
            InitializeComponent();
            FocusMessage.Attach(this, "NestFocus", SheetLengthScreen);
        }
    }
}
