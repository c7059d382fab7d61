// Stand-in for the nesting library's geometry helpers: measures on nesting polygons.
using System.Collections.Generic;
using NestingLibPort.Data;

namespace NestingLibPort.Util
{
    /// <summary>
    /// Geometry helpers for <see cref="NestPath"/>s.
    /// </summary>
    public static class GeometryUtil
    {
        /// <summary>
        /// Gets the signed area of a polygon by the shoelace formula, the last vertex joining the
        /// first: positive when the vertices run counter-clockwise, negative when they run
        /// clockwise, and 0 for fewer than three vertices.
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        /// <returns>The signed area.</returns>
        public static double PolygonArea(NestPath polygon)
        {
            List<Segment> points = polygon.GetSegments();
            double doubleArea = 0;
            for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
            {
                doubleArea += points[j].X * points[i].Y - points[i].X * points[j].Y;
            }
            return doubleArea / 2;
        }
    }
}
