// Stand-in for the nesting library's geometry helpers: measures on nesting polygons.
using System;
using NestingLibPort.Data;

namespace NestingLibPort.Util
{
    /// <summary>
    /// Geometry helpers for <see cref="NestPath"/>s. Not written yet.
    /// </summary>
    public static class GeometryUtil
    {
        /// <summary>
        /// Gets the signed area of a polygon; its sign depends on the winding direction.
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        /// <returns>The signed area.</returns>
        /// <exception cref="NotImplementedException">Always, for now.</exception>
        public static double PolygonArea(NestPath polygon)
        {
            throw new NotImplementedException();
        }
    }
}
