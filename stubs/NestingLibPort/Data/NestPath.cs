// Stand-in for the nesting library's polygon path: the outline of one part, as a list of segments.
using System.Collections.Generic;

namespace NestingLibPort.Data
{
    /// <summary>
    /// The outline of one part, as a list of <see cref="Segment"/> vertices in order. The polygon is
    /// taken as closed: the last vertex joins the first.
    /// </summary>
    public class NestPath
    {
        private readonly List<Segment> segments = new List<Segment>();

        /// <summary>
        /// Adds a vertex at (<paramref name="x"/>, <paramref name="y"/>) to the end of the path.
        /// </summary>
        /// <param name="x">The X coordinate.</param>
        /// <param name="y">The Y coordinate.</param>
        public void Add(double x, double y)
        {
            segments.Add(new Segment(x, y));
        }

        /// <summary>
        /// Adds the given segments to the end of the path, in order.
        /// </summary>
        /// <param name="segments">The segments to add.</param>
        public void AddRange(List<Segment> segments)
        {
            this.segments.AddRange(segments);
        }

        /// <summary>
        /// Gets the segments of the path, in order. This is the path's own list, not a copy.
        /// </summary>
        /// <returns>The segments.</returns>
        public List<Segment> GetSegments()
        {
            return segments;
        }
    }
}
