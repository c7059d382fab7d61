// Stand-in for the DXF library's 3D vector: a plain point or direction with X, Y and Z.
namespace netDxf
{
    /// <summary>
    /// A point or direction in three dimensions.
    /// </summary>
    public struct Vector3
    {
        /// <summary>
        /// Creates a vector from its three coordinates.
        /// </summary>
        /// <param name="x">The X coordinate.</param>
        /// <param name="y">The Y coordinate.</param>
        /// <param name="z">The Z coordinate.</param>
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// The X coordinate.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// The Y coordinate.
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// The Z coordinate.
        /// </summary>
        public double Z { get; set; }
    }
}
