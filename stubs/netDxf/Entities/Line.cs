// Stand-in for the DXF library's line entity: a straight segment between two points.
namespace netDxf.Entities
{
    /// <summary>
    /// A straight line from <see cref="StartPoint"/> to <see cref="EndPoint"/>.
    /// </summary>
    public class Line : EntityObject
    {
        /// <summary>
        /// Creates a line with both points at the origin.
        /// </summary>
        public Line()
        {
        }

        /// <summary>
        /// Creates a line from <paramref name="startPoint"/> to <paramref name="endPoint"/>.
        /// </summary>
        /// <param name="startPoint">Where the line starts.</param>
        /// <param name="endPoint">Where the line ends.</param>
        public Line(Vector3 startPoint, Vector3 endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        /// <summary>
        /// Where the line starts.
        /// </summary>
        public Vector3 StartPoint { get; set; }

        /// <summary>
        /// Where the line ends.
        /// </summary>
        public Vector3 EndPoint { get; set; }

        /// <summary>
        /// Writes a LINE entity: layer, start point (10/20/30) and end point (11/21/31).
        /// </summary>
        /// <param name="writer">Where the group codes go.</param>
        internal override void Write(DxfWriter writer)
        {
            writer.Write(0, "LINE");
            writer.Write(8, Layer);
            writer.Write(10, StartPoint);
            writer.Write(11, EndPoint);
        }
    }
}
