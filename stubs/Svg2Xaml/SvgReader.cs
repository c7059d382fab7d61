// Stand-in for the SVG-to-WPF library: turns an SVG document into a WPF image.
using System;
using System.IO;
using System.Windows.Media;

namespace Svg2Xaml
{
    /// <summary>
    /// Reads SVG documents into WPF drawings.
    /// </summary>
    public static class SvgReader
    {
        /// <summary>
        /// Reads an SVG document from <paramref name="stream"/> into an image. Not written yet.
        /// </summary>
        /// <param name="stream">The SVG document.</param>
        /// <returns>The drawing as an image.</returns>
        /// <exception cref="NotImplementedException">Always, for now.</exception>
        public static DrawingImage Load(Stream stream)
        {
            throw new NotImplementedException();
        }
    }
}
