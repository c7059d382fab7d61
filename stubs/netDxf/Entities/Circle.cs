// Stand-in for the DXF library's circle entity: a full circle around a centre.
namespace netDxf.Entities
{
    /// <summary>
    /// A full circle of <see cref="Radius"/> around <see cref="Center"/>.
    /// </summary>
    public class Circle : EntityObject
    {
        /// <summary>
        /// Creates a circle.
        /// </summary>
        /// <param name="center">The centre.</param>
        /// <param name="radius">The radius.</param>
        public Circle(Vector3 center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        /// <summary>
        /// The centre.
        /// </summary>
        public Vector3 Center { get; set; }

        /// <summary>
        /// The radius.
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// Writes a CIRCLE entity: layer, centre (10/20/30) and radius (40).
        /// </summary>
        /// <param name="writer">Where the group codes go.</param>
        internal override void Write(DxfWriter writer)
        {
            writer.Write(0, "CIRCLE");
            writer.Write(8, Layer);
            writer.Write(10, Center);
            writer.Write(40, Radius);
        }
    }
}
