// Stand-in for the DXF library's document: a list of entities that is saved as an ASCII DXF file.
using System.Collections.Generic;
using System.IO;
using System.Text;
using netDxf.Entities;

namespace netDxf
{
    /// <summary>
    /// A drawing: the entities added to it, saved as an ASCII DXF file in the AutoCAD R12 layout
    /// (a HEADER section naming the version, then the ENTITIES section), which every DXF reader
    /// takes.
    /// </summary>
    public class DxfDocument
    {
        private readonly List<EntityObject> entities = new List<EntityObject>();

        /// <summary>
        /// Adds an entity to the end of the drawing.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public void AddEntity(EntityObject entity)
        {
            entities.Add(entity);
        }

        /// <summary>
        /// Writes the drawing to <paramref name="file"/>, replacing any file of that name.
        /// </summary>
        /// <param name="file">The path of the DXF file.</param>
        /// <returns>True once the file is written; a file that cannot be written throws.</returns>
        public bool Save(string file)
        {
            using (StreamWriter stream = new StreamWriter(file, false, new UTF8Encoding(false)))
            {
                DxfWriter writer = new DxfWriter(stream);
                writer.Write(0, "SECTION");
                writer.Write(2, "HEADER");
                writer.Write(9, "$ACADVER");
                writer.Write(1, "AC1009");
                writer.Write(0, "ENDSEC");
                writer.Write(0, "SECTION");
                writer.Write(2, "ENTITIES");
                foreach (EntityObject entity in entities)
                {
                    entity.Write(writer);
                }
                writer.Write(0, "ENDSEC");
                writer.Write(0, "EOF");
            }
            return true;
        }
    }
}
