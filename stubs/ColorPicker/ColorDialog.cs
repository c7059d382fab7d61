// Stand-in for the colour-picker library's dialog: a modal window where the user enters a colour as a hex code or with red, green and blue sliders.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ColorPicker
{
    /// <summary>
    /// A modal dialog that asks for a colour as a hex code such as "FF0000" or "#80FF0000", or
    /// with red, green and blue sliders; the two follow each other and a swatch shows the colour.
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

        private readonly Slider[] _channelSliders = new Slider[3];

        private readonly Border _swatch;

        /// <summary>
        /// The alpha of the colour in the hex box, which the sliders keep.
        /// </summary>
        private byte _alpha = 255;

        /// <summary>
        /// Set while the hex box and the sliders are being brought in line, so that neither
        /// change handler answers the other.
        /// </summary>
        private bool _syncing;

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
            _hexBox.TextChanged += HexBox_TextChanged;

            _swatch = new Border();
            _swatch.Height = 30;
            _swatch.Margin = new Thickness(5);
            _swatch.BorderBrush = Brushes.Gray;
            _swatch.BorderThickness = new Thickness(1);

            Grid channels = new Grid();
            channels.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            channels.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(160) });
            channels.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            string[] channelNames = { "Red", "Green", "Blue" };
            for (int i = 0; i < 3; i++)
            {
                channels.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                Label name = new Label();
                name.Content = channelNames[i];
                Grid.SetRow(name, i);
                channels.Children.Add(name);

                Slider slider = new Slider();
                slider.Minimum = 0;
                slider.Maximum = 255;
                slider.TickFrequency = 1;
                slider.IsSnapToTickEnabled = true;
                slider.VerticalAlignment = VerticalAlignment.Center;
                slider.ValueChanged += ChannelSlider_ValueChanged;
                Grid.SetRow(slider, i);
                Grid.SetColumn(slider, 1);
                channels.Children.Add(slider);
                _channelSliders[i] = slider;

                TextBlock value = new TextBlock();
                value.VerticalAlignment = VerticalAlignment.Center;
                value.Margin = new Thickness(5, 0, 0, 0);
                value.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Value") { Source = slider });
                Grid.SetRow(value, i);
                Grid.SetColumn(value, 2);
                channels.Children.Add(value);
            }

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
            panel.Children.Add(channels);
            panel.Children.Add(_swatch);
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
        /// A valid hex code moves the sliders and the swatch to its colour.
        /// </summary>
        private void HexBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Color color;
            if (_syncing || !TryParseHex(_hexBox.Text, out color))
            {
                return;
            }
            _syncing = true;
            _alpha = color.A;
            _channelSliders[0].Value = color.R;
            _channelSliders[1].Value = color.G;
            _channelSliders[2].Value = color.B;
            _swatch.Background = new SolidColorBrush(color);
            _syncing = false;
        }

        /// <summary>
        /// A moved slider writes the colour into the hex box, as RRGGBB when it is opaque and as
        /// AARRGGBB otherwise, and shows it in the swatch.
        /// </summary>
        private void ChannelSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_syncing)
            {
                return;
            }
            Color color = Color.FromArgb(_alpha, (byte)_channelSliders[0].Value, (byte)_channelSliders[1].Value, (byte)_channelSliders[2].Value);
            string hex = string.Format("{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
            _syncing = true;
            _hexBox.Text = _alpha == 255 ? hex : _alpha.ToString("X2") + hex;
            _swatch.Background = new SolidColorBrush(color);
            _syncing = false;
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
