// Stand-in for the DXF library's line entity: a straight segment between two points.
namespace netDxf.Entities
{
    /// <summary>
    /// A straight line from <see cref="StartPoint"/> to <see cref="EndPoint"/>.
    /// </summary>
    public class Line
    {
        /// <summary>
        /// Where the line starts.
        /// </summary>
        public Vector3 StartPoint { get; set; }

        /// <summary>
        /// Where the line ends.
        /// </summary>
        public Vector3 EndPoint { get; set; }
    }
}
