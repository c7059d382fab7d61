// Stand-in for the colour-picker library's dialog: a modal window where the user enters a colour as a hex code.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ColorPicker
{
    /// <summary>
    /// A modal dialog that asks for a colour as a hex code such as "FF0000" or "#80FF0000".
    /// OK stores the colour in <see cref="colorPicker"/> and sets <see cref="Window.DialogResult"/>
    /// to true; Cancel or Escape sets it to false.
    /// </summary>
    public class ColorDialog : Window
    {
        /// <summary>
        /// Holds the picked colour; read its <see cref="ColorPickerControl.SelectedColor"/> after
        /// the dialog returns true.
        /// </summary>
        public ColorPickerControl colorPicker;

        private readonly TextBox _hexBox;

        /// <summary>
        /// Creates the dialog with the hex box filled with <paramref name="startingHex"/>.
        /// </summary>
        /// <param name="startingHex">The colour to start from, with or without a leading '#'.</param>
        public ColorDialog(string startingHex)
        {
            colorPicker = new ColorPickerControl();

            Title = "Pick a colour";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Label prompt = new Label();
            prompt.Content = "Colour as hex (RRGGBB or AARRGGBB):";

            _hexBox = new TextBox();
            _hexBox.Width = 200;
            _hexBox.Margin = new Thickness(5);

            Button okButton = new Button();
            okButton.Content = "OK";
            okButton.IsDefault = true;
            okButton.Width = 75;
            okButton.Margin = new Thickness(5);
            okButton.Click += OkButton_Click;

            Button cancelButton = new Button();
            cancelButton.Content = "Cancel";
            cancelButton.Width = 75;
            cancelButton.Margin = new Thickness(5);
            cancelButton.Click += CancelButton_Click;

            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Children.Add(okButton);
            buttons.Children.Add(cancelButton);

            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(10);
            panel.Children.Add(prompt);
            panel.Children.Add(_hexBox);
            panel.Children.Add(buttons);
            Content = panel;

            KeyDown += ColorDialog_KeyDown;
            Loaded += ColorDialog_Loaded;

            SetStartingHexcode(startingHex);
        }

        /// <summary>
        /// Fills the hex box with <paramref name="hex"/>. If it is a valid colour, it also becomes
        /// the <see cref="ColorPickerControl.SelectedColor"/>.
        /// </summary>
        /// <param name="hex">The colour to start from, with or without a leading '#'.</param>
        public void SetStartingHexcode(string hex)
        {
            _hexBox.Text = hex ?? string.Empty;
            Color color;
            if (TryParseHex(hex, out color))
            {
                colorPicker.SelectedColor = color;
            }
        }

        /// <summary>
        /// Places the dialog's top-left corner at the given screen position.
        /// </summary>
        /// <param name="left">Distance from the left of the screen.</param>
        /// <param name="top">Distance from the top of the screen.</param>
        public void SetStartingPosition(int left, int top)
        {
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = left;
            Top = top;
        }

        /// <summary>
        /// Parses a hex colour; a missing leading '#' is added first.
        /// </summary>
        /// <param name="hex">The text to parse.</param>
        /// <param name="color">The colour, or the default colour if the text is not valid.</param>
        /// <returns>True if the text is a valid colour.</returns>
        private static bool TryParseHex(string hex, out Color color)
        {
            color = default;
            if (string.IsNullOrWhiteSpace(hex))
            {
                return false;
            }
            string text = hex.Trim();
            if (!text.StartsWith("#", StringComparison.Ordinal))
            {
                text = "#" + text;
            }
            try
            {
                color = (Color)ColorConverter.ConvertFromString(text);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Puts the cursor in the hex box with its text selected.
        /// </summary>
        private void ColorDialog_Loaded(object sender, RoutedEventArgs e)
        {
            _hexBox.SelectAll();
            _hexBox.Focus();
        }

        /// <summary>
        /// Stores the entered colour and closes the dialog with true; an invalid entry keeps the
        /// dialog open.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Color color;
            if (!TryParseHex(_hexBox.Text, out color))
            {
                MessageBox.Show(this, "\"" + _hexBox.Text + "\" is not a hex colour such as FF0000.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                _hexBox.SelectAll();
                _hexBox.Focus();
                return;
            }
            colorPicker.SelectedColor = color;
            DialogResult = true;
        }

        /// <summary>
        /// Closes the dialog with false, leaving the selected colour as it was.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Escape cancels the dialog, like the Cancel button.
        /// </summary>
        private void ColorDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                DialogResult = false;
            }
        }
    }
}
