using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// A shape of the graph given as a <see cref="StreamGeometry"/> in GraphGrid pixels: arcs,
    /// Beziers, circle and rectangle frames with their leads, crosshairs.
    /// </summary>
    public class CustomGeometry : CustomUIElement
    {
        private readonly StreamGeometry geometry;

        /// <summary>
        /// Makes a shape that strokes <paramref name="geometry"/>.
        /// </summary>
        public CustomGeometry(StreamGeometry geometry)
        {
            this.geometry = geometry;
        }

        /// <summary>
        /// The geometry given to the constructor.
        /// </summary>
        protected override System.Windows.Media.Geometry GetGeometry()
        {
            return geometry;
        }
    }
}
