using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PlasmaInterconStandalone.Commands;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for NestingMenuView.xaml: a grid of labelled boxes, each bound to the
    /// menu's property of the same name (the part rows to the properties of the menu's
    /// NestingItems). The "NestFocus" message puts keyboard focus on the first box.
    /// </summary>
    public partial class NestingMenuView : UserControl
    {
        /// <summary>
        /// Listens for the focus message while the view is shown.
        /// </summary>
        public NestingMenuView()
        {
            InitializeComponent();
            SimpleMessenger.Instance.MessageValueChanged += OnMessageValueChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Removing first keeps a single subscription when the view is loaded again.
            SimpleMessenger.Instance.MessageValueChanged -= OnMessageValueChanged;
            SimpleMessenger.Instance.MessageValueChanged += OnMessageValueChanged;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            SimpleMessenger.Instance.MessageValueChanged -= OnMessageValueChanged;
        }

        private void OnMessageValueChanged(object sender, string message)
        {
            if (message == "NestFocus")
            {
                SheetLengthScreen.Focus();
                Keyboard.Focus(SheetLengthScreen);
            }
        }
    }
}
