// Stand-in for the nesting library's path segment: one vertex of a nesting polygon.
namespace NestingLibPort.Data
{
    /// <summary>
    /// One vertex of a <see cref="NestPath"/>, at (<see cref="X"/>, <see cref="Y"/>); the path runs
    /// from each vertex to the next.
    /// </summary>
    public class Segment
    {
        /// <summary>
        /// Creates a vertex at (<paramref name="x"/>, <paramref name="y"/>).
        /// </summary>
        /// <param name="x">The X coordinate.</param>
        /// <param name="y">The Y coordinate.</param>
        public Segment(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// The X coordinate.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// The Y coordinate.
        /// </summary>
        public double Y { get; set; }
    }
}
