// Part of the stand-in for reader_dxf.exe: one group code and value pair of an ASCII DXF file.
using System.Globalization;

namespace reader_dxf
{
    /// <summary>
    /// One group code and its value, as two lines of an ASCII DXF file give them.
    /// </summary>
    public readonly struct GroupPair
    {
        /// <summary>
        /// Creates a pair.
        /// </summary>
        /// <param name="code">The group code.</param>
        /// <param name="value">The value, trimmed.</param>
        public GroupPair(int code, string value)
        {
            Code = code;
            Value = value;
        }

        /// <summary>
        /// The group code: 0 starts an entity or section, 10/20/30 are a point's X/Y/Z, and so on.
        /// </summary>
        public int Code { get; }

        /// <summary>
        /// The value, trimmed.
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// Reads the value as a real number in the invariant culture; text that is not a number
        /// gives 0.
        /// </summary>
        /// <returns>The number.</returns>
        public double AsDouble()
        {
            return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double result) ? result : 0;
        }

        /// <summary>
        /// Reads the value as a whole number; text that is not a whole number gives 0.
        /// </summary>
        /// <returns>The number.</returns>
        public int AsInt()
        {
            return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : 0;
        }
    }
}
