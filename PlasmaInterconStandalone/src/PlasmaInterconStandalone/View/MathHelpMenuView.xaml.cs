using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PlasmaInterconStandalone.Commands;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone.View
{
    /// <summary>
    /// Interaction logic for MathHelpMenuView.xaml: the list of solvers, or the chosen solver's view.
    /// The "MathHelpFocus" message puts keyboard focus on the first selector. While the panel is
    /// open it keeps the window's pair of fields the Left and Right keys and the copy keys work on:
    /// leftFocusedElement, the panel's field last in focus, and rightFocusedElement, the event
    /// menu's; the one of the pair without focus is outlined (BoxCounterFocusedElement).
    /// </summary>
    public partial class MathHelpMenuView : UserControl
    {
        /// <summary>
        /// Listens for the focus message from the moment the view exists until it leaves the
        /// window, as the message may come before the view has loaded.
        /// </summary>
        public MathHelpMenuView()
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

            MainWindow window = MainWindow.mainWindow;
            // The event menu's field in focus when math help opened is the right one of the pair.
            if (App.LastFocusedElement is DependencyObject element && window.RightColBord.IsAncestorOf(element))
            {
                window.rightFocusedElement = App.LastFocusedElement;
            }
            window.RightColBord.GotKeyboardFocus -= RightPanel_GotKeyboardFocus;
            window.RightColBord.GotKeyboardFocus += RightPanel_GotKeyboardFocus;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            SimpleMessenger.Instance.MessageValueChanged -= OnMessageValueChanged;
            MainWindow.mainWindow.RightColBord.GotKeyboardFocus -= RightPanel_GotKeyboardFocus;
        }

        private void OnMessageValueChanged(object sender, string message)
        {
            if (message != "MathHelpFocus")
            {
                return;
            }
            if (IsLoaded)
            {
                FocusFirstSelector();
            }
            else
            {
                Loaded += FocusFirstSelectorOnLoaded;
            }
        }

        private void FocusFirstSelectorOnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= FocusFirstSelectorOnLoaded;
            FocusFirstSelector();
        }

        private void FocusFirstSelector()
        {
            TriangleRight.Focus();
            Keyboard.Focus(TriangleRight);
        }

        private void Selector_Click(object sender, RoutedEventArgs e)
        {
            ChooseSolver((RadioButton)sender);
            e.Handled = true;
        }

        /// <summary>
        /// The window leaves Enter on a selector unhandled (EnterPressed), so it arrives here.
        /// </summary>
        private void Selector_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ChooseSolver((RadioButton)sender);
                e.Handled = true;
            }
        }

        private void ChooseSolver(RadioButton selector)
        {
            // A selector only chooses; none stays checked.
            selector.IsChecked = false;
            if (DataContext is MathHelpMenuViewModel menu)
            {
                menu.ChooseSolver(selector.Name);
            }
        }

        /// <summary>
        /// Focus reached a selector or a solver's box. App's class handler has already made it
        /// App.LastFocusedElement, so the drawing of a selector in focus can be shown.
        /// </summary>
        private void View_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!(e.NewFocus is TextBox) && !(e.NewFocus is RadioButton))
            {
                return;
            }
            MainWindow window = MainWindow.mainWindow;
            if (window.leftFocusedElement != e.NewFocus)
            {
                ClearOutline(window.leftFocusedElement);
                window.leftFocusedElement = e.NewFocus;
            }
            if (e.NewFocus is RadioButton && window.subMenu == MainWindow.Menu.MathHelp && window.mathHelpGraphicsOn)
            {
                MathHelp.MathHelpGraphics();
            }
            OutlineCounterpart();
        }

        private void RightPanel_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!(e.NewFocus is TextBox))
            {
                return;
            }
            MainWindow window = MainWindow.mainWindow;
            if (window.rightFocusedElement != e.NewFocus)
            {
                ClearOutline(window.rightFocusedElement);
                window.rightFocusedElement = e.NewFocus;
            }
            OutlineCounterpart();
        }

        private static void OutlineCounterpart()
        {
            MainWindow window = MainWindow.mainWindow;
            if (window.leftFocusedElement != null && window.rightFocusedElement != null)
            {
                window.BoxCounterFocusedElement();
            }
        }

        /// <summary>
        /// A field that leaves the pair loses the outline it may carry.
        /// </summary>
        private static void ClearOutline(IInputElement element)
        {
            if (element is Control control)
            {
                control.BorderThickness = new Thickness(0);
                control.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            }
        }
    }
}
