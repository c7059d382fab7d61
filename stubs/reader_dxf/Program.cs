// Stand-in for the external DXF reader program (reader_dxf.exe) that the plasma program launches on a DXF file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace reader_dxf
{
    /// <summary>
    /// The command-line entry point: <c>reader_dxf file.dxf</c> reads the ASCII DXF file's LINE,
    /// ARC, CIRCLE, LWPOLYLINE, POLYLINE and SPLINE entities and writes them beside it as
    /// <c>file.xml</c>, in the form <see cref="EntityXml"/> describes. The plasma program waits for
    /// that file to appear, so it is written under a temporary name and renamed when complete.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Reads the DXF file named by the only argument and writes its XML file. When the DXF file
        /// cannot be read, no XML file is written.
        /// </summary>
        /// <param name="args">The path of the DXF file, relative to the working folder or absolute.</param>
        /// <returns>0 when the entities were written, 1 when the DXF file could not be read, 2 on wrong usage.</returns>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: reader_dxf <file.dxf>");
                return 2;
            }

            string dxfFileName = args[0];
            string xmlFileName = Path.ChangeExtension(dxfFileName, ".xml");
            XDocument document;
            try
            {
                List<DxfEntity> entities = DxfReader.ReadEntities(dxfFileName);
                document = EntityXml.Build(entities);
                Console.WriteLine(dxfFileName + ": " + document.Root.Elements().Count() + " entities written to " + xmlFileName);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidDataException)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }

            string temporaryName = xmlFileName + ".tmp";
            document.Save(temporaryName);
            File.Move(temporaryName, xmlFileName, true);
            return 0;
        }
    }
}
