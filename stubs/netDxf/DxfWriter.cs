// Stand-in for the DXF library's file writer: puts group codes and values into an ASCII DXF file.
using System.Globalization;
using System.IO;

namespace netDxf
{
    /// <summary>
    /// Writes the group code and value pairs of an ASCII DXF file, each on its own line, with
    /// numbers in the invariant culture and without exponents.
    /// </summary>
    internal class DxfWriter
    {
        private readonly TextWriter writer;

        /// <summary>
        /// Creates a writer that writes to <paramref name="writer"/>.
        /// </summary>
        /// <param name="writer">Where the pairs go.</param>
        public DxfWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        /// <summary>
        /// Writes a group code with a text value.
        /// </summary>
        /// <param name="code">The group code.</param>
        /// <param name="value">The value.</param>
        public void Write(int code, string value)
        {
            writer.WriteLine(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
            writer.WriteLine(value);
        }

        /// <summary>
        /// Writes a group code with a whole-number value.
        /// </summary>
        /// <param name="code">The group code.</param>
        /// <param name="value">The value.</param>
        public void Write(int code, int value)
        {
            Write(code, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes a group code with a real value, to at most 15 significant digits.
        /// </summary>
        /// <param name="code">The group code.</param>
        /// <param name="value">The value.</param>
        public void Write(int code, double value)
        {
            Write(code, value.ToString("0.0###############", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes a point as its X, Y and Z group codes: <paramref name="xCode"/>, then 10 and 20
        /// higher.
        /// </summary>
        /// <param name="xCode">The group code of X, such as 10 or 11.</param>
        /// <param name="point">The point.</param>
        public void Write(int xCode, Vector3 point)
        {
            Write(xCode, point.X);
            Write(xCode + 10, point.Y);
            Write(xCode + 20, point.Z);
        }
    }
}
