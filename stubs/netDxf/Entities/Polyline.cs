// Stand-in for the DXF library's polyline entity: straight segments through a list of vertices.
using System.Collections.Generic;

namespace netDxf.Entities
{
    /// <summary>
    /// Straight segments through <see cref="Vertexes"/> in order, and from the last vertex back to
    /// the first when <see cref="IsClosed"/> is set. It is written as a POLYLINE with its VERTEX
    /// entities and a SEQEND, the form every DXF version reads.
    /// </summary>
    public class Polyline : EntityObject
    {
        /// <summary>
        /// Creates a polyline.
        /// </summary>
        /// <param name="vertexes">The vertices, in order.</param>
        /// <param name="isClosed">Whether the last vertex joins the first.</param>
        public Polyline(IEnumerable<Vector3> vertexes, bool isClosed)
        {
            Vertexes = new List<Vector3>(vertexes);
            IsClosed = isClosed;
        }

        /// <summary>
        /// The vertices, in order.
        /// </summary>
        public List<Vector3> Vertexes { get; }

        /// <summary>
        /// Whether the last vertex joins the first.
        /// </summary>
        public bool IsClosed { get; set; }

        /// <summary>
        /// Writes a POLYLINE entity (66 = 1: vertices follow; 70 = 1 when closed), one VERTEX
        /// entity per vertex and the closing SEQEND.
        /// </summary>
        /// <param name="writer">Where the group codes go.</param>
        internal override void Write(DxfWriter writer)
        {
            writer.Write(0, "POLYLINE");
            writer.Write(8, Layer);
            writer.Write(66, 1);
            writer.Write(10, new Vector3(0, 0, 0));
            writer.Write(70, IsClosed ? 1 : 0);
            foreach (Vector3 vertex in Vertexes)
            {
                writer.Write(0, "VERTEX");
                writer.Write(8, Layer);
                writer.Write(10, vertex);
            }
            writer.Write(0, "SEQEND");
            writer.Write(8, Layer);
        }
    }
}
