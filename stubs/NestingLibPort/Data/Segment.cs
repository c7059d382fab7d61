// Stand-in for the nesting library's path segment: one vertex of a nesting polygon.
namespace NestingLibPort.Data
{
    /// <summary>
    /// One vertex of a <see cref="NestPath"/>. Empty for now.
    /// </summary>
    public class Segment
    {
        /// <summary>
        /// Creates an empty segment.
        /// </summary>
        public Segment()
        {
        }
    }
}
