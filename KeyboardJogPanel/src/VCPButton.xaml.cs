/*
 * A panel button control whose properties read and write named XAML elements directly:
 * ButtonBackground goes to ButtonMain, LedColor to Led and KeyboardShortcut to
 * KeyboardShortcutLabel. HasLed goes through HandleLed, which records the flag and shows or hides
 * the first child of contentGrid. HoverColor, HoverOpacity and HasImage are plain stored values
 * that the XAML can bind to because the constructor makes the control its own DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace KeyboardJogPanel
{
    /// <summary>
    /// Interaction logic for VCPButton.xaml
    /// </summary>
    public partial class VcpButton : UserControl
    {
        private bool 
            _hasLed;

        public bool HasImage { get; set; }

        public Brush ButtonBackground
        {
            get => ButtonMain.Background;
            set => ButtonMain.Background = value;
        }

        public bool HasLed
        {
            get => _hasLed;
            set => HandleLed(value);
        }

        public Brush LedColor
        {
            get => Led.Fill;
            set => Led.Fill = value;
        }

        public Brush HoverColor
        {
            get;
            set;
        }

        public string KeyboardShortcut
        {
            get => KeyboardShortcutLabel.Content.ToString();
            set => KeyboardShortcutLabel.Content = value;
        }

        public double HoverOpacity
        {
            get;
            set;
        } = 100d;


        public VcpButton()
        {
            InitializeComponent();
            
            // Set Datacontext for bindings to this user control properties
            DataContext = this;
        }


        /// <summary>
        /// The flag is stored before the visibility changes and then returned, so the getter and
        /// the display agree. Hidden is used instead of Collapsed, so the LED's space stays
        /// reserved and the layout does not shift when it toggles.
        /// </summary>
        public bool HandleLed(bool showLed)
        {
            _hasLed = showLed;

            if (_hasLed)
            {
                contentGrid.Children[0].Visibility = Visibility.Visible;
            }
            else
            {
                contentGrid.Children[0].Visibility = Visibility.Hidden;
            }
            return _hasLed;
        }

    }
}
