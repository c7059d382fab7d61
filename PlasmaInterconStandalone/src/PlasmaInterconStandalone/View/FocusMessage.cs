using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PlasmaInterconStandalone.Commands;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Puts keyboard focus on a menu view's first box when the menu's focus message (such as
    /// "RapidFocus") comes from SimpleMessenger. The view listens from the moment it exists until
    /// it leaves the window, as the message may come before the view has loaded; then the focus
    /// waits for the load.
    /// </summary>
    internal static class FocusMessage
    {
        /// <summary>
        /// Focuses firstBox, its text selected, when message arrives. With selectOnFocus, every box
        /// of the view reached by the keyboard has its text selected, so typing replaces a value
        /// the menu put there.
        /// </summary>
        public static void Attach(UserControl view, string message, TextBox firstBox, bool selectOnFocus = false)
        {
            EventHandler<string> onMessage = (sender, received) =>
            {
                if (received != message)
                {
                    return;
                }
                if (view.IsLoaded)
                {
                    Focus(firstBox);
                    return;
                }
                RoutedEventHandler onLoaded = null;
                onLoaded = (loadedSender, e) =>
                {
                    view.Loaded -= onLoaded;
                    Focus(firstBox);
                };
                view.Loaded += onLoaded;
            };
            SimpleMessenger.Instance.MessageValueChanged += onMessage;
            view.Loaded += (sender, e) =>
            {
                // Removing first keeps a single subscription when the view comes back.
                SimpleMessenger.Instance.MessageValueChanged -= onMessage;
                SimpleMessenger.Instance.MessageValueChanged += onMessage;
            };
            view.Unloaded += (sender, e) => SimpleMessenger.Instance.MessageValueChanged -= onMessage;
            if (selectOnFocus)
            {
                view.AddHandler(Keyboard.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler((sender, e) => (e.OriginalSource as TextBox)?.SelectAll()));
            }
        }

        private static void Focus(TextBox box)
        {
            box.Focus();
            Keyboard.Focus(box);
            box.SelectAll();
        }
    }
}
