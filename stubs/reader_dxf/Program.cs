// Stand-in for the external DXF reader program (reader_dxf.exe) that the plasma program launches on a DXF file.
using System;

namespace reader_dxf
{
    /// <summary>
    /// The command-line entry point. Not written yet: it only prints its usage.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Prints a usage line and fails, as the reader is not written yet.
        /// </summary>
        /// <param name="args">The command-line arguments; unused for now.</param>
        /// <returns>Always 1.</returns>
        public static int Main(string[] args)
        {
            Console.Error.WriteLine("usage: reader_dxf <file.dxf>");
            return 1;
        }
    }
}
