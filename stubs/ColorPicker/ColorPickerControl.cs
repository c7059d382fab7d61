// Stand-in for the colour-picker library's picker control: holds the colour the user picked.
using System.Windows.Media;

namespace ColorPicker
{
    /// <summary>
    /// Holds the colour picked in a <see cref="ColorDialog"/>.
    /// </summary>
    public class ColorPickerControl
    {
        /// <summary>
        /// The picked colour. Opaque black until a colour is set.
        /// </summary>
        public Color SelectedColor { get; set; } = Colors.Black;
    }
}
