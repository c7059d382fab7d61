// Part of the stand-in for reader_dxf.exe: reads the ENTITIES section of an ASCII DXF file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace reader_dxf
{
    /// <summary>
    /// Reads an ASCII DXF file into its group pairs and the entities of its ENTITIES section.
    /// </summary>
    public static class DxfReader
    {
        /// <summary>
        /// Reads the entities of the ENTITIES section of the file at <paramref name="path"/>; a
        /// POLYLINE gets its VERTEX entities, and the SEQEND that closes them is dropped. Entities of
        /// other sections (block definitions among them) are not read.
        /// </summary>
        /// <param name="path">The DXF file.</param>
        /// <returns>The entities, in file order.</returns>
        /// <exception cref="InvalidDataException">The file is a binary DXF file or not a DXF file.</exception>
        public static List<DxfEntity> ReadEntities(string path)
        {
            List<GroupPair> pairs = ReadPairs(path);
            List<DxfEntity> entities = new List<DxfEntity>();
            bool inEntities = false;
            bool sawSection = false;
            DxfEntity current = null;
            DxfEntity polyline = null;

            for (int i = 0; i < pairs.Count; i++)
            {
                GroupPair pair = pairs[i];
                if (pair.Code != 0)
                {
                    current?.Pairs.Add(pair);
                    continue;
                }

                current = null;
                if (pair.Value == "SECTION")
                {
                    sawSection = true;
                    // The section's name is the 2 group right after "SECTION".
                    inEntities = i + 1 < pairs.Count && pairs[i + 1].Code == 2 && pairs[i + 1].Value == "ENTITIES";
                    polyline = null;
                    continue;
                }
                if (pair.Value == "ENDSEC" || pair.Value == "EOF")
                {
                    inEntities = false;
                    polyline = null;
                    continue;
                }
                if (!inEntities)
                {
                    continue;
                }

                if (pair.Value == "VERTEX" && polyline != null)
                {
                    current = new DxfEntity(pair.Value);
                    polyline.Vertices.Add(current);
                    continue;
                }
                if (pair.Value == "SEQEND")
                {
                    polyline = null;
                    continue;
                }

                current = new DxfEntity(pair.Value);
                entities.Add(current);
                polyline = pair.Value == "POLYLINE" ? current : null;
            }

            if (!sawSection)
            {
                throw new InvalidDataException("No DXF SECTION found in " + path + ".");
            }
            return entities;
        }

        /// <summary>
        /// Reads every group code and value pair of the file: a code line, then a value line.
        /// </summary>
        /// <param name="path">The DXF file.</param>
        /// <returns>The pairs, values trimmed.</returns>
        /// <exception cref="InvalidDataException">The file is a binary DXF file or has a code line that is not a number.</exception>
        public static List<GroupPair> ReadPairs(string path)
        {
            string[] lines = File.ReadAllLines(path);
            if (lines.Length > 0 && lines[0].StartsWith("AutoCAD Binary DXF"))
            {
                throw new InvalidDataException(path + " is a binary DXF file; only ASCII DXF files are read.");
            }

            List<GroupPair> pairs = new List<GroupPair>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                string codeText = lines[i].Trim();
                // Blank lines at the very end of a file are no pair.
                if (codeText.Length == 0 && lines[i + 1].Trim().Length == 0)
                {
                    continue;
                }
                if (!int.TryParse(codeText, NumberStyles.Integer, CultureInfo.InvariantCulture, out int code))
                {
                    throw new InvalidDataException("Line " + (i + 1) + " of " + path + " is not a DXF group code: \"" + codeText + "\".");
                }
                pairs.Add(new GroupPair(code, lines[i + 1].Trim()));
                if (code == 0 && lines[i + 1].Trim() == "EOF")
                {
                    break;
                }
            }
            return pairs;
        }
    }
}
