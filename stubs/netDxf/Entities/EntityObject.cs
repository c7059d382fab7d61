// Stand-in for the DXF library's entity base: a drawing object that a DxfDocument holds.
namespace netDxf.Entities
{
    /// <summary>
    /// A drawing object of a <see cref="DxfDocument"/>, written on <see cref="Layer"/>.
    /// </summary>
    public abstract class EntityObject
    {
        /// <summary>
        /// The name of the layer the entity is drawn on; "0" unless set.
        /// </summary>
        public string Layer { get; set; } = "0";

        /// <summary>
        /// Writes the entity's group codes, from its "0" entity name on, to the ENTITIES section.
        /// </summary>
        /// <param name="writer">Where the group codes go.</param>
        internal abstract void Write(DxfWriter writer);
    }
}
