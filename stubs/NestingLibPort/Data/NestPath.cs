// Stand-in for the nesting library's polygon path: the outline of one part, as a list of segments.
using System;
using System.Collections.Generic;

namespace NestingLibPort.Data
{
    /// <summary>
    /// The outline of one part, as a list of <see cref="Segment"/>s. Not written yet.
    /// </summary>
    public class NestPath
    {
        /// <summary>
        /// Adds a vertex at (<paramref name="x"/>, <paramref name="y"/>) to the end of the path.
        /// </summary>
        /// <param name="x">The X coordinate.</param>
        /// <param name="y">The Y coordinate.</param>
        /// <exception cref="NotImplementedException">Always, for now.</exception>
        public void Add(double x, double y)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds the given segments to the end of the path, in order.
        /// </summary>
        /// <param name="segments">The segments to add.</param>
        /// <exception cref="NotImplementedException">Always, for now.</exception>
        public void AddRange(List<Segment> segments)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the segments of the path, in order.
        /// </summary>
        /// <returns>The segments.</returns>
        /// <exception cref="NotImplementedException">Always, for now.</exception>
        public List<Segment> GetSegments()
        {
            throw new NotImplementedException();
        }
    }
}
