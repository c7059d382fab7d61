using System.Windows;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// A straight segment of the graph from <see cref="Start"/> to <see cref="End"/>, in GraphGrid
    /// pixels: a cut line or lead, a rapid, or an edge of a marking rectangle.
    /// </summary>
    public class CustomLine : CustomUIElement
    {
        private Point start;
        private Point end;

        /// <summary>
        /// Makes a line whose ends are set afterwards.
        /// </summary>
        public CustomLine()
        {
        }

        /// <summary>
        /// Makes a line from <paramref name="start"/> to <paramref name="end"/>.
        /// </summary>
        public CustomLine(Point start, Point end)
        {
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// True for a rapid (or a rapid-styled marking edge): when it is neither hovered nor
        /// highlighted, Grapher gives it the rapid pen instead of the cut pen.
        /// </summary>
        public bool IsRapid { get; set; }

        /// <summary>
        /// Where the line starts. Setting it redraws the line.
        /// </summary>
        public Point Start
        {
            get { return start; }
            set
            {
                start = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Where the line ends. Setting it redraws the line.
        /// </summary>
        public Point End
        {
            get { return end; }
            set
            {
                end = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// The segment from <see cref="Start"/> to <see cref="End"/>.
        /// </summary>
        protected override System.Windows.Media.Geometry GetGeometry()
        {
            return new LineGeometry(start, end);
        }
    }
}
