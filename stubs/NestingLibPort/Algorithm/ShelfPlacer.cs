// Stand-in for the nesting library's placer: puts part outlines on a sheet row by row.
using System;
using System.Collections.Generic;
using System.Linq;
using NestingLibPort.Data;

namespace NestingLibPort.Algorithm
{
    /// <summary>
    /// Puts copies of parts on a rectangular sheet from (0, 0) to (sheet length, sheet width),
    /// each copy whole inside it and, by the boxes that bound their outlines, at least the spacing
    /// away from every other copy. The copies go in rows (shelves) from the bottom up, each row
    /// filled from the left, the parts in the order they are given. A part may be turned by any of
    /// the given rotations: in a row it takes the turn that grows the row least and then the
    /// narrowest; a new row takes the flattest turn.
    /// </summary>
    public class ShelfPlacer
    {
        private readonly double sheetLength;
        private readonly double sheetWidth;
        private readonly double spacing;
        private readonly List<double> rotations = new List<double>();
        private readonly double tolerance;

        /// <summary>
        /// A placer for a sheet of sheetLength along X and sheetWidth along Y, keeping spacing
        /// between the parts and turning them only by the given rotations (degrees
        /// counter-clockwise; none given means no turn).
        /// </summary>
        public ShelfPlacer(double sheetLength, double sheetWidth, double spacing, IEnumerable<double> rotations)
        {
            this.sheetLength = sheetLength;
            this.sheetWidth = sheetWidth;
            this.spacing = Math.Max(0, spacing);
            tolerance = 1e-9 * Math.Max(1, Math.Max(Math.Abs(sheetLength), Math.Abs(sheetWidth)));
            this.rotations.AddRange(rotations ?? Enumerable.Empty<double>());
            if (this.rotations.Count == 0)
            {
                this.rotations.Add(0);
            }
        }

        /// <summary>
        /// How many copies the last <see cref="Place"/> could not put on the sheet.
        /// </summary>
        public int UnplacedCount { get; private set; }

        /// <summary>
        /// Places copies[i] copies of each outline parts[i] (a count of 0 or less places none) and
        /// returns where the placed copies go, row by row from the bottom and each row from the
        /// left. An outline without points is placed as a point.
        /// </summary>
        public List<Placement> Place(List<NestPath> parts, List<int> copies)
        {
            List<Orientation[]> table = parts.Select(part => rotations.Select(rotation => Orient(part, rotation)).ToArray()).ToList();
            List<int> items = new List<int>();
            for (int i = 0; i < parts.Count; i++)
            {
                int count = i < copies.Count ? copies[i] : 0;
                for (int c = 0; c < count; c++)
                {
                    items.Add(i);
                }
            }
            List<Shelf> shelves = new List<Shelf>();
            List<(int Shelf, double X, Placement Placement)> placed = new List<(int, double, Placement)>();

            foreach (int part in items)
            {
                Orientation[] turns = table[part];
                bool done = false;
                for (int s = 0; s < shelves.Count && !done; s++)
                {
                    Shelf shelf = shelves[s];
                    // Only the top shelf may grow taller: nothing lies above it yet.
                    bool top = s == shelves.Count - 1;
                    int chosen = -1;
                    double chosenGrowth = 0;
                    for (int k = 0; k < turns.Length; k++)
                    {
                        Orientation turn = turns[k];
                        if (shelf.X + turn.Width > sheetLength + tolerance)
                        {
                            continue;
                        }
                        double growth = Math.Max(0, turn.Height - shelf.Height);
                        if (growth > tolerance && !(top && shelf.Y + turn.Height <= sheetWidth + tolerance))
                        {
                            continue;
                        }
                        if (chosen < 0 || growth < chosenGrowth - tolerance ||
                            (Math.Abs(growth - chosenGrowth) <= tolerance && turn.Width < turns[chosen].Width - tolerance))
                        {
                            chosen = k;
                            chosenGrowth = growth;
                        }
                    }
                    if (chosen >= 0)
                    {
                        placed.Add((s, shelf.X, Make(part, turns[chosen], shelf.X, shelf.Y)));
                        shelf.X += turns[chosen].Width + spacing;
                        shelf.Height = Math.Max(shelf.Height, turns[chosen].Height);
                        done = true;
                    }
                }
                if (done)
                {
                    continue;
                }

                double y = shelves.Count == 0 ? 0 : shelves[shelves.Count - 1].Y + shelves[shelves.Count - 1].Height + spacing;
                int flattest = -1;
                for (int k = 0; k < turns.Length; k++)
                {
                    Orientation turn = turns[k];
                    if (turn.Width > sheetLength + tolerance || y + turn.Height > sheetWidth + tolerance)
                    {
                        continue;
                    }
                    if (flattest < 0 || turn.Height < turns[flattest].Height - tolerance ||
                        (Math.Abs(turn.Height - turns[flattest].Height) <= tolerance && turn.Width < turns[flattest].Width - tolerance))
                    {
                        flattest = k;
                    }
                }
                if (flattest >= 0)
                {
                    shelves.Add(new Shelf { Y = y, Height = turns[flattest].Height, X = turns[flattest].Width + spacing });
                    placed.Add((shelves.Count - 1, 0, Make(part, turns[flattest], 0, y)));
                }
            }

            UnplacedCount = items.Count - placed.Count;
            return placed.OrderBy(p => p.Shelf).ThenBy(p => p.X).Select(p => p.Placement).ToList();
        }

        /// <summary>
        /// The placement that puts the turned part's bounding box with its lower left corner at
        /// (x, y).
        /// </summary>
        private static Placement Make(int part, Orientation turn, double x, double y)
        {
            return new Placement
            {
                PartIndex = part,
                Rotation = turn.Rotation,
                TranslateX = x - turn.MinX,
                TranslateY = y - turn.MinY
            };
        }

        /// <summary>
        /// The box bounding the outline turned by rotation degrees about the origin.
        /// </summary>
        private static Orientation Orient(NestPath part, double rotation)
        {
            double radians = rotation * Math.PI / 180.0;
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;
            foreach (Segment point in part.GetSegments())
            {
                double x = (point.X * cos) - (point.Y * sin);
                double y = (point.X * sin) + (point.Y * cos);
                minX = Math.Min(minX, x);
                minY = Math.Min(minY, y);
                maxX = Math.Max(maxX, x);
                maxY = Math.Max(maxY, y);
            }
            if (minX > maxX)
            {
                minX = minY = maxX = maxY = 0;
            }
            return new Orientation { Rotation = rotation, MinX = minX, MinY = minY, Width = maxX - minX, Height = maxY - minY };
        }

        /// <summary>
        /// A part's bounding box under one rotation.
        /// </summary>
        private class Orientation
        {
            public double Rotation { get; set; }

            public double MinX { get; set; }

            public double MinY { get; set; }

            public double Width { get; set; }

            public double Height { get; set; }
        }

        /// <summary>
        /// One row of parts: its bottom, its height so far and where the next part may start.
        /// </summary>
        private class Shelf
        {
            public double Y { get; set; }

            public double Height { get; set; }

            public double X { get; set; }
        }
    }
}
