using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone.MessageBox
{
    /// <summary>
    /// The program's own message box, in the window's colours, in two forms: a notice with an OK
    /// button, shown with ShowDialog (Enter or Escape closes it too), and a notice of work going
    /// on, without a button, shown with Show() and closed by the code when the work is done.
    /// </summary>
    public partial class RYOMessageBox : Window
    {
        /// <summary>
        /// A notice with an OK button.
        /// </summary>
        public RYOMessageBox(string message)
            : this(message, MessageBoxType.Generic)
        {
        }

        /// <summary>
        /// The form by number, as MessageBoxType numbers it: 0 a notice with OK, 1 a notice of work
        /// going on ("Posting...").
        /// </summary>
        public RYOMessageBox(string message, int type)
            : this(message, Enum.IsDefined(typeof(MessageBoxType), type) ? (MessageBoxType)type : MessageBoxType.Generic)
        {
        }

        /// <summary>
        /// A notice with an OK button.
        /// </summary>
        public RYOMessageBox(string message, RYOMessageBox.Button button)
            : this(message, MessageBoxType.Generic)
        {
        }

        /// <summary>
        /// A notice with an OK button.
        /// </summary>
        public RYOMessageBox(string message, RYOMessageBoxButton button)
            : this(message, MessageBoxType.Generic)
        {
        }

        /// <summary>
        /// A notice with an OK button, or, for Confirm, a notice of work going on.
        /// </summary>
        public RYOMessageBox(string message, MessageBoxType type)
        {
            MainViewModel context = MainWindow.mainWindow?.Context;
            Brush background = context != null ? context.centroidBlueColor : Brushes.Black;
            Brush foreground = context != null ? context.centroidWhiteColor : Brushes.White;
            Brush border = context != null ? context.FunctionBorderColor : Brushes.Gray;

            Title = "Plasma Intercon";
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Background = background;
            if (context != null)
            {
                FontFamily = context.fontFam;
                FontSize = context.FontSizeLarge;
            }

            // Centred on the main window once it is on screen; before that (while starting) on the
            // screen.
            Window owner = MainWindow.mainWindow;
            if (owner != null && owner.IsLoaded)
            {
                Owner = owner;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            StackPanel panel = new StackPanel { Margin = new Thickness(24, 20, 24, 20) };
            panel.Children.Add(new TextBlock
            {
                Text = message,
                Foreground = foreground,
                TextWrapping = TextWrapping.Wrap,
                TextAlignment = TextAlignment.Center,
                MaxWidth = 480,
                MinWidth = 240
            });

            if (type == MessageBoxType.Confirm)
            {
                panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 12, Margin = new Thickness(0, 16, 0, 0) });
            }
            else
            {
                System.Windows.Controls.Button ok = new System.Windows.Controls.Button
                {
                    Content = "OK",
                    IsDefault = true,
                    IsCancel = true,
                    MinWidth = 90,
                    Padding = new Thickness(8, 2, 8, 2),
                    Margin = new Thickness(0, 16, 0, 0),
                    HorizontalAlignment = HorizontalAlignment.Center
                };
                ok.Click += (sender, e) => Close();
                panel.Children.Add(ok);
                Loaded += (sender, e) => ok.Focus();
            }

            Content = new Border { BorderBrush = border, BorderThickness = new Thickness(2), Child = panel };
        }

        /// <summary>
        /// The button of a notice: there is only OK.
        /// </summary>
        public enum Button
        {
            OK
        }

        /// <summary>
        /// The form of the box. Generic and Notification are notices with OK; Confirm is a notice
        /// of work going on, without a button. The numbers are those of the int constructor.
        /// </summary>
        public enum MessageBoxType
        {
            Generic = 0,
            Confirm = 1,
            Notification = 2
        }
    }
}
