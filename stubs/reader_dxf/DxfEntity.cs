// Part of the stand-in for reader_dxf.exe: one entity of a DXF file's ENTITIES section.
using System.Collections.Generic;

namespace reader_dxf
{
    /// <summary>
    /// One entity of the ENTITIES section: its name (LINE, ARC, ...), the group pairs that follow
    /// the name, and for a POLYLINE the VERTEX entities that belong to it.
    /// </summary>
    public class DxfEntity
    {
        /// <summary>
        /// Creates an entity with no pairs yet.
        /// </summary>
        /// <param name="name">The entity name, the value of its 0 group.</param>
        public DxfEntity(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The entity name, the value of its 0 group, such as "LINE".
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The group pairs after the name, in file order.
        /// </summary>
        public List<GroupPair> Pairs { get; } = new List<GroupPair>();

        /// <summary>
        /// For a POLYLINE, its VERTEX entities in order; empty for every other entity.
        /// </summary>
        public List<DxfEntity> Vertices { get; } = new List<DxfEntity>();

        /// <summary>
        /// Gets the value of the first pair with <paramref name="code"/> as a real number.
        /// </summary>
        /// <param name="code">The group code.</param>
        /// <param name="fallback">What to give when the entity has no such pair.</param>
        /// <returns>The number.</returns>
        public double GetDouble(int code, double fallback = 0)
        {
            foreach (GroupPair pair in Pairs)
            {
                if (pair.Code == code)
                {
                    return pair.AsDouble();
                }
            }
            return fallback;
        }

        /// <summary>
        /// Gets the value of the first pair with <paramref name="code"/> as a whole number.
        /// </summary>
        /// <param name="code">The group code.</param>
        /// <param name="fallback">What to give when the entity has no such pair.</param>
        /// <returns>The number.</returns>
        public int GetInt(int code, int fallback = 0)
        {
            foreach (GroupPair pair in Pairs)
            {
                if (pair.Code == code)
                {
                    return pair.AsInt();
                }
            }
            return fallback;
        }

        /// <summary>
        /// Gets the values of every pair with <paramref name="code"/> as real numbers, in file order.
        /// </summary>
        /// <param name="code">The group code.</param>
        /// <returns>The numbers.</returns>
        public List<double> GetDoubles(int code)
        {
            List<double> values = new List<double>();
            foreach (GroupPair pair in Pairs)
            {
                if (pair.Code == code)
                {
                    values.Add(pair.AsDouble());
                }
            }
            return values;
        }

        /// <summary>
        /// Whether the entity's extrusion direction (group 230) points down the Z axis. Such a 2D
        /// entity is drawn mirrored: its X coordinates and its angles are seen from below.
        /// </summary>
        public bool IsMirrored
        {
            get { return GetDouble(230, 1) < 0; }
        }
    }
}
