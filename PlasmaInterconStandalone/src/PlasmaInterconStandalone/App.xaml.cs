using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The field that last had keyboard focus. Focus leaves a field when a function key button
        /// is clicked, and the window puts it back here afterwards.
        /// </summary>
        public static IInputElement LastFocusedElement { get; set; }

        /// <summary>
        /// Follows focus through every text box of the program, and the math help selectors (its
        /// only radio buttons), so LastFocusedElement stays current.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(TextBox_GotKeyboardFocus));
            EventManager.RegisterClassHandler(typeof(RadioButton), UIElement.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(TextBox_GotKeyboardFocus));
            base.OnStartup(e);
        }

        private static void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            LastFocusedElement = (IInputElement)sender;
        }
    }
}
