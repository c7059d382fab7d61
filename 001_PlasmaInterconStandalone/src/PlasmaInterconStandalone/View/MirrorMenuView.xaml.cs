using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PlasmaInterconStandalone.Commands;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for MirrorMenuView.xaml: a grid of labelled boxes, each bound to the
    /// menu's property of the same name. The "MirrorFocus" message puts keyboard focus on the first
    /// box.
    /// </summary>
    public partial class MirrorMenuView : UserControl
    {
        /// <summary>
        /// Listens for the focus message while the view is shown.
        /// </summary>
        public MirrorMenuView()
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
            if (message == "MirrorFocus")
            {
                StartEventScreen.Focus();
                Keyboard.Focus(StartEventScreen);
            }
        }
    }
}
