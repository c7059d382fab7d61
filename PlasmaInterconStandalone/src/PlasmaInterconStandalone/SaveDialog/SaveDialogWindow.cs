using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone.SaveDialog
{
    /// <summary>
    /// Asks whether to save the job's unsaved changes before it is left (exit, load or new), with
    /// Save, Don't Save and Cancel. Selection holds the answer: "Save", "Don't Save" or "Cancel";
    /// closing the dialog any other way (Escape) counts as "Cancel".
    /// </summary>
    public partial class SaveDialogWindow : Window
    {
        /// <summary>
        /// The dialog for leaving the job in the given way.
        /// </summary>
        public SaveDialogWindow(ref MainViewModel context, SaveDialogWindow.DialogType type)
        {
            Selection = "Cancel";

            Title = "Save Changes";
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Background = context.centroidBlueColor;
            FontFamily = context.fontFam;
            FontSize = context.FontSizeLarge;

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

            string fileName = string.IsNullOrEmpty(context.FileName) ? "the current job" : context.FileName;
            string reason;
            switch (type)
            {
                case DialogType.Exit:
                    reason = "before exiting";
                    break;
                case DialogType.Load:
                    reason = "before loading another file";
                    break;
                default:
                    reason = "before creating a new file";
                    break;
            }

            StackPanel panel = new StackPanel { Margin = new Thickness(24, 20, 24, 20) };
            panel.Children.Add(new TextBlock
            {
                Text = "Save changes to " + fileName + " " + reason + "?",
                Foreground = context.centroidWhiteColor,
                TextWrapping = TextWrapping.Wrap,
                TextAlignment = TextAlignment.Center,
                MaxWidth = 480,
                MinWidth = 240
            });

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 16, 0, 0) };
            Button save = AddButton(buttons, "Save");
            save.IsDefault = true;
            AddButton(buttons, "Don't Save");
            AddButton(buttons, "Cancel").IsCancel = true;
            panel.Children.Add(buttons);
            Loaded += (sender, e) => save.Focus();

            Content = new Border { BorderBrush = context.FunctionBorderColor, BorderThickness = new Thickness(2), Child = panel };
        }

        /// <summary>
        /// The dialog by number, as DialogType numbers it: 0 exit, 1 load.
        /// </summary>
        public SaveDialogWindow(ref MainViewModel context, int type)
            : this(ref context, (DialogType)type)
        {
        }

        /// <summary>
        /// The answer: "Save", "Don't Save" or "Cancel".
        /// </summary>
        public string Selection { get; set; }

        private Button AddButton(Panel buttons, string selection)
        {
            Button button = new Button
            {
                Content = selection,
                MinWidth = 100,
                Padding = new Thickness(8, 2, 8, 2),
                Margin = new Thickness(4, 0, 4, 0)
            };
            button.Click += (sender, e) =>
            {
                Selection = selection;
                Close();
            };
            buttons.Children.Add(button);
            return button;
        }

        /// <summary>
        /// How the job is being left. The numbers are those of the int constructor.
        /// </summary>
        public enum DialogType
        {
            Exit = 0,
            Load = 1,
            New = 2
        }
    }
}
