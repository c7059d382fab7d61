// Stand-in for the DXF library's arc entity: part of a circle, counter-clockwise between two angles.
namespace netDxf.Entities
{
    /// <summary>
    /// A circular arc around <see cref="Center"/> that runs counter-clockwise from
    /// <see cref="StartAngle"/> to <see cref="EndAngle"/>, both in degrees from the X axis.
    /// </summary>
    public class Arc : EntityObject
    {
        /// <summary>
        /// Creates an arc.
        /// </summary>
        /// <param name="center">The centre of the arc's circle.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="startAngle">Where the arc starts, in degrees.</param>
        /// <param name="endAngle">Where the arc ends, counter-clockwise from the start, in degrees.</param>
        public Arc(Vector3 center, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        /// <summary>
        /// The centre of the arc's circle.
        /// </summary>
        public Vector3 Center { get; set; }

        /// <summary>
        /// The radius.
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// Where the arc starts, in degrees.
        /// </summary>
        public double StartAngle { get; set; }

        /// <summary>
        /// Where the arc ends, counter-clockwise from the start, in degrees.
        /// </summary>
        public double EndAngle { get; set; }

        /// <summary>
        /// Writes an ARC entity: layer, centre (10/20/30), radius (40) and the angles (50, 51).
        /// </summary>
        /// <param name="writer">Where the group codes go.</param>
        internal override void Write(DxfWriter writer)
        {
            writer.Write(0, "ARC");
            writer.Write(8, Layer);
            writer.Write(10, Center);
            writer.Write(40, Radius);
            writer.Write(50, StartAngle);
            writer.Write(51, EndAngle);
        }
    }
}
