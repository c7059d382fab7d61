using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PlasmaInterconStandalone.Commands;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for UnmodifiableMenuView.xaml: the "UnmodifiableFocus" message puts
    /// keyboard focus on the first box, which the Move Start keys then give focus back to.
    /// </summary>
    public partial class UnmodifiableMenuView : UserControl
    {
        /// <summary>
        /// Listens for the focus message from the moment the view exists until it leaves the
        /// window, as the message may come before the view has loaded.
        /// </summary>
        public UnmodifiableMenuView()
        {
            InitializeComponent();
            SimpleMessenger.Instance.MessageValueChanged += OnMessageValueChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Removing first keeps a single subscription when the view comes back.
            SimpleMessenger.Instance.MessageValueChanged -= OnMessageValueChanged;
            SimpleMessenger.Instance.MessageValueChanged += OnMessageValueChanged;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            SimpleMessenger.Instance.MessageValueChanged -= OnMessageValueChanged;
        }

        private void OnMessageValueChanged(object sender, string message)
        {
            if (message != "UnmodifiableFocus")
            {
                return;
            }
            if (IsLoaded)
            {
                FocusFirstBox();
            }
            else
            {
                Loaded += FocusFirstBoxOnLoaded;
            }
        }

        private void FocusFirstBoxOnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= FocusFirstBoxOnLoaded;
            FocusFirstBox();
        }

        private void FocusFirstBox()
        {
            GroupNameScreen.Focus();
            Keyboard.Focus(GroupNameScreen);
            GroupNameScreen.SelectAll();
        }
    }
}
