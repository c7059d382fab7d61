using System;
using System.Collections.Generic;
using System.Globalization;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The numbers behind a menu's text boxes. A box filled by the menu shows its value rounded to
    /// the decimal accuracy, and while its text stays as shown the full value is read back, so an
    /// event opened for modifying and accepted unchanged keeps its exact geometry. Text typed by
    /// the user is read as written (with a point as the decimal separator).
    /// </summary>
    internal class ScreenValues
    {
        private readonly Dictionary<string, (string Shown, double Exact)> shownValues = new Dictionary<string, (string Shown, double Exact)>();
        private readonly int decimals;

        /// <summary>
        /// Values are shown with decimals places after the point.
        /// </summary>
        public ScreenValues(int decimals)
        {
            this.decimals = Math.Max(0, Math.Min(15, decimals));
        }

        /// <summary>
        /// The text to show for value in the box name, remembering value behind it.
        /// </summary>
        public string Show(string name, double value)
        {
            string text = value.ToString("F" + decimals, CultureInfo.InvariantCulture);
            shownValues[name] = (text, value);
            return text;
        }

        /// <summary>
        /// Reads the box name holding text: false when the box is empty; otherwise true with the
        /// value, which is NaN when the text is no number.
        /// </summary>
        public bool TryRead(string name, string text, out double value)
        {
            value = double.NaN;

            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            if (shownValues.TryGetValue(name, out (string Shown, double Exact) shown) && shown.Shown == text)
            {
                value = shown.Exact;
                return true;
            }

            if (!ScreenValue.TryParse(text, out value))
            {
                value = double.NaN;
            }

            return true;
        }

        /// <summary>
        /// The value of the box name holding text, or fallback when it is empty or no number.
        /// </summary>
        public double Read(string name, string text, double fallback)
        {
            if (TryRead(name, text, out double value) && !double.IsNaN(value))
            {
                return value;
            }

            return fallback;
        }
    }
}
