using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PlasmaInterconStandalone.Commands;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for IntersectionArcArcMenuView.xaml: the "IntersectionArcArcFocus" message puts keyboard focus on the
    /// first box, and a box reached by the keyboard has its text selected, so typing replaces a
    /// value or UNKNOWN the solver put there.
    /// </summary>
    public partial class IntersectionArcArcMenuView : UserControl
    {
        /// <summary>
        /// Listens for the focus message from the moment the view exists until it leaves the
        /// window, as the message may come before the view has loaded.
        /// </summary>
        public IntersectionArcArcMenuView()
        {
            InitializeComponent();
            SimpleMessenger.Instance.MessageValueChanged += OnMessageValueChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            AddHandler(Keyboard.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnGotKeyboardFocus));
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

        private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox box = e.OriginalSource as TextBox;
            if (box != null)
            {
                box.SelectAll();
            }
        }

        private void OnMessageValueChanged(object sender, string message)
        {
            if (message != "IntersectionArcArcFocus")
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
            Circle1XScreen.Focus();
            Keyboard.Focus(Circle1XScreen);
            Circle1XScreen.SelectAll();
        }
    }
}
