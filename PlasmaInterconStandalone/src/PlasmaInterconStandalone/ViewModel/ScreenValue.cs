using System;
using System.Globalization;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Reads and writes the numbers of the menu text boxes (always with '.' as the decimal
    /// separator) and converts a rotation between degrees, minutes and seconds and decimal
    /// degrees.
    /// </summary>
    internal static class ScreenValue
    {
        /// <summary>
        /// The number in the text, or fallback when the text is blank or not a number.
        /// </summary>
        public static double Parse(string text, double fallback)
        {
            if (TryParse(text, out double value))
            {
                return value;
            }
            return fallback;
        }

        /// <summary>
        /// Reads the number in the text. Blank text and text that is not a finite number give false.
        /// </summary>
        public static bool TryParse(string text, out double value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && !double.IsNaN(value) && !double.IsInfinity(value);
        }

        /// <summary>
        /// The value with the given number of decimals, e.g. 1.5 with 4 gives "1.5000".
        /// </summary>
        public static string Format(double value, int decimals)
        {
            int places = Math.Max(0, Math.Min(decimals, 15));
            double rounded = Math.Round(value, places);
            // A value that rounds to zero is written without a minus sign.
            if (rounded == 0)
            {
                rounded = 0;
            }
            return rounded.ToString("F" + places, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Degrees, minutes and seconds to decimal degrees. A minus sign on any part applies to the
        /// whole angle: -10° 30' gives -10.5, and 0° -30' gives -0.5.
        /// </summary>
        public static double ToDecimalDegrees(double degrees, double minutes, double seconds)
        {
            double sign = (degrees < 0 || minutes < 0 || seconds < 0) ? -1 : 1;
            return sign * (Math.Abs(degrees) + (Math.Abs(minutes) / 60.0) + (Math.Abs(seconds) / 3600.0));
        }

        /// <summary>
        /// Decimal degrees to whole degrees, whole minutes and seconds. The sign goes on the degrees,
        /// or on the first non-zero part when the degrees are 0: -10.5 gives -10° 30' 0".
        /// </summary>
        public static void ToDegreesMinutesSeconds(double decimalDegrees, int decimals, out double degrees, out double minutes, out double seconds)
        {
            double sign = decimalDegrees < 0 ? -1 : 1;
            double total = Math.Round(Math.Abs(decimalDegrees) * 3600.0, Math.Max(0, Math.Min(decimals, 15)));
            degrees = Math.Floor(total / 3600.0);
            minutes = Math.Floor((total - (degrees * 3600.0)) / 60.0);
            seconds = total - (degrees * 3600.0) - (minutes * 60.0);
            if (degrees != 0)
            {
                degrees *= sign;
            }
            else if (minutes != 0)
            {
                minutes *= sign;
            }
            else
            {
                seconds *= sign;
            }
        }
    }
}
