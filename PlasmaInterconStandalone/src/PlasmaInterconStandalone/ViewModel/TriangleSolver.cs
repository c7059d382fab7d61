using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Solves a triangle ABC for the two triangle helpers, from the numbers typed into their boxes
    /// (AXValueScreen … LengthCAScreen). Side a = BC lies opposite corner A, b = CA opposite B and
    /// c = AB opposite C; angles are the inside angles in degrees. The shape comes from three
    /// sides, two sides and the angle between them, two angles and a side, or two sides and an
    /// angle not between them (which can give two triangles). A side whose end points are both
    /// typed counts as typed. With two corners typed, the third is placed on either side of them
    /// (two solutions); with fewer, the coordinates stay unknown.
    /// </summary>
    internal static class TriangleSolver
    {
        private static readonly string[] XNames = { "AXValueScreen", "BXValueScreen", "CXValueScreen" };
        private static readonly string[] YNames = { "AYValueScreen", "BYValueScreen", "CYValueScreen" };
        private static readonly string[] AngleNames = { "AAngleScreen", "BAngleScreen", "CAngleScreen" };
        private static readonly string[] SideNames = { "LengthBCScreen", "LengthCAScreen", "LengthABScreen" };

        /// <summary>
        /// The solutions for the given numbers. fixedAngleA is the angle at A when the helper fixes it
        /// (90 for the right triangle), otherwise null. counterClockwiseFirst puts first the placement
        /// in which A, B, C run counter-clockwise.
        /// </summary>
        public static List<Dictionary<string, double>> Solve(IReadOnlyDictionary<string, double> given, double? fixedAngleA, bool counterClockwiseFirst)
        {
            Point?[] corners = new Point?[3];
            for (int i = 0; i < 3; i++)
            {
                if (given.TryGetValue(XNames[i], out double x) && given.TryGetValue(YNames[i], out double y))
                {
                    corners[i] = new Point(x, y);
                }
            }

            double?[] sides = new double?[3];
            double?[] angles = new double?[3];
            for (int i = 0; i < 3; i++)
            {
                if (given.TryGetValue(SideNames[i], out double side))
                {
                    sides[i] = side;
                }
                else if (corners[(i + 1) % 3].HasValue && corners[(i + 2) % 3].HasValue)
                {
                    sides[i] = Geometry.LineLength(corners[(i + 1) % 3].Value, corners[(i + 2) % 3].Value);
                }

                if (given.TryGetValue(AngleNames[i], out double angle))
                {
                    angles[i] = angle;
                }
            }
            if (fixedAngleA.HasValue)
            {
                angles[0] = fixedAngleA;
            }

            List<Dictionary<string, double>> solutions = new List<Dictionary<string, double>>();
            foreach (double?[][] shape in SolveShape(sides, angles))
            {
                Dictionary<string, double> values = new Dictionary<string, double>();
                for (int i = 0; i < 3; i++)
                {
                    if (shape[0][i].HasValue)
                    {
                        values[SideNames[i]] = shape[0][i].Value;
                    }
                    if (shape[1][i].HasValue)
                    {
                        values[AngleNames[i]] = shape[1][i].Value;
                    }
                }

                List<Point[]> placements = Place(shape[0], shape[1], corners, counterClockwiseFirst);
                if (placements.Count == 0)
                {
                    solutions.Add(values);
                    continue;
                }
                foreach (Point[] placement in placements)
                {
                    Dictionary<string, double> solution = new Dictionary<string, double>(values);
                    for (int i = 0; i < 3; i++)
                    {
                        solution[XNames[i]] = placement[i].X;
                        solution[YNames[i]] = placement[i].Y;
                    }
                    solutions.Add(solution);
                }
            }
            return solutions;
        }

        /// <summary>
        /// The shapes (sides, angles) the known sides and angles allow. A shape the values do not
        /// fix is returned with what is known of it; values that cannot form a triangle give none.
        /// </summary>
        private static List<double?[][]> SolveShape(double?[] sides, double?[] angles)
        {
            List<double?[][]> shapes = new List<double?[][]>();
            for (int i = 0; i < 3; i++)
            {
                if (sides[i] <= 0 || angles[i] <= 0 || angles[i] >= 180)
                {
                    return shapes;
                }
            }

            List<int> knownAngles = Known(angles);
            if (knownAngles.Count == 3 && Math.Abs(angles[0].Value + angles[1].Value + angles[2].Value - 180) > 1e-3)
            {
                return shapes;
            }
            if (knownAngles.Count == 2)
            {
                double first = angles[knownAngles[0]].Value;
                double second = angles[knownAngles[1]].Value;
                if (first + second >= 180)
                {
                    return shapes;
                }
                angles[3 - knownAngles[0] - knownAngles[1]] = MathHelp.CalculateThirdAngle(first, second);
            }

            List<int> knownSides = Known(sides);
            if (knownSides.Count == 3)
            {
                // Each side must be shorter than the other two together.
                for (int i = 0; i < 3; i++)
                {
                    if (sides[i] >= sides[(i + 1) % 3] + sides[(i + 2) % 3])
                    {
                        return shapes;
                    }
                }
                for (int i = 0; i < 3; i++)
                {
                    double fromSides = AngleFromSides(sides[i].Value, sides[(i + 1) % 3].Value, sides[(i + 2) % 3].Value);
                    // An angle already known (typed, or fixed at A) must be the one the sides make.
                    if (angles[i].HasValue && Math.Abs(angles[i].Value - fromSides) > 1e-3)
                    {
                        return shapes;
                    }
                    angles[i] = fromSides;
                }
            }
            else if (knownSides.Count == 2)
            {
                int missing = 3 - knownSides[0] - knownSides[1];
                if (angles[missing].HasValue)
                {
                    // Two sides and the angle between them, which lies opposite the missing side.
                    double first = sides[knownSides[0]].Value;
                    double second = sides[knownSides[1]].Value;
                    sides[missing] = angles[missing].Value == 90
                        ? MathHelp.CalculateThirdLength(first, second, false)
                        : Math.Sqrt((first * first) + (second * second) - (2 * first * second * Math.Cos(Geometry.Radians(angles[missing].Value))));
                    for (int i = 0; i < 3; i++)
                    {
                        angles[i] = angles[i] ?? AngleFromSides(sides[i].Value, sides[(i + 1) % 3].Value, sides[(i + 2) % 3].Value);
                    }
                }
                else
                {
                    foreach (int opposite in knownSides)
                    {
                        if (angles[opposite].HasValue)
                        {
                            return SolveSideSideAngle(sides, angles, opposite, opposite == knownSides[0] ? knownSides[1] : knownSides[0], missing);
                        }
                    }
                }
            }
            else if (knownSides.Count == 1 && Known(angles).Count == 3)
            {
                // Two angles and a side: the other sides by the law of sines.
                int known = knownSides[0];
                for (int i = 0; i < 3; i++)
                {
                    sides[i] = sides[i] ?? sides[known].Value * Math.Sin(Geometry.Radians(angles[i].Value)) / Math.Sin(Geometry.Radians(angles[known].Value));
                }
            }

            shapes.Add(new[] { sides, angles });
            return shapes;
        }

        /// <summary>
        /// Two sides and an angle not between them: the angle at corner opposite lies opposite its
        /// known side, other is the other known side, missing the unknown one. The law of sines
        /// gives the angle opposite other as φ or 180° - φ, so up to two triangles.
        /// </summary>
        private static List<double?[][]> SolveSideSideAngle(double?[] sides, double?[] angles, int opposite, int other, int missing)
        {
            List<double?[][]> shapes = new List<double?[][]>();
            double angle = angles[opposite].Value;
            double sine = sides[other].Value * Math.Sin(Geometry.Radians(angle)) / sides[opposite].Value;
            if (sine > 1 + 1e-12)
            {
                // The side opposite the angle is too short to reach.
                return shapes;
            }

            double phi = Geometry.Degrees(Math.Asin(Math.Min(1, sine)));
            List<double> candidates = new List<double> { phi };
            if (phi < 90 - 1e-9)
            {
                candidates.Add(180 - phi);
            }
            foreach (double otherAngle in candidates)
            {
                if (angle + otherAngle >= 180 - 1e-9)
                {
                    continue;
                }
                double?[] shapeSides = (double?[])sides.Clone();
                double?[] shapeAngles = (double?[])angles.Clone();
                shapeAngles[other] = otherAngle;
                shapeAngles[missing] = MathHelp.CalculateThirdAngle(angle, otherAngle);
                shapeSides[missing] = angle == 90
                    ? MathHelp.CalculateThirdLength(sides[opposite].Value, sides[other].Value, true)
                    : sides[opposite].Value * Math.Sin(Geometry.Radians(shapeAngles[missing].Value)) / Math.Sin(Geometry.Radians(angle));
                shapes.Add(new[] { shapeSides, shapeAngles });
            }
            return shapes;
        }

        /// <summary>
        /// The corners of a fully known shape placed on two typed corners: the third lies on either
        /// side of the line through them. Nothing is placed unless exactly two corners are typed.
        /// </summary>
        private static List<Point[]> Place(double?[] sides, double?[] angles, Point?[] corners, bool counterClockwiseFirst)
        {
            List<Point[]> placements = new List<Point[]>();
            List<int> known = Known(corners);
            if (known.Count != 2 || Known(sides).Count != 3 || Known(angles).Count != 3)
            {
                return placements;
            }

            int from = known[0];
            int to = known[1];
            int third = 3 - from - to;
            double direction = MathHelp.MHFindAngle(corners[from].Value, corners[to].Value);
            if (direction == 100000)
            {
                // The two typed corners coincide.
                return placements;
            }

            // The third corner is as far from corner "from" as the side opposite corner "to", at the
            // angle of corner "from" to either side of the line to corner "to".
            foreach (double turn in new[] { angles[from].Value, -angles[from].Value })
            {
                Point[] placement = new Point[3];
                placement[from] = corners[from].Value;
                placement[to] = corners[to].Value;
                placement[third] = MathHelp.FindEndPoint(corners[from].Value, sides[to].Value, direction + turn);
                placements.Add(placement);
            }

            if (IsCounterClockwise(placements[0]) != counterClockwiseFirst)
            {
                placements.Reverse();
            }
            return placements;
        }

        /// <summary>
        /// The angle opposite side, in degrees, by the law of cosines.
        /// </summary>
        private static double AngleFromSides(double side, double adjacent1, double adjacent2)
        {
            double cosine = ((adjacent1 * adjacent1) + (adjacent2 * adjacent2) - (side * side)) / (2 * adjacent1 * adjacent2);
            return Geometry.Degrees(Math.Acos(Math.Max(-1, Math.Min(1, cosine))));
        }

        private static bool IsCounterClockwise(Point[] corners)
        {
            return ((corners[1].X - corners[0].X) * (corners[2].Y - corners[0].Y)) - ((corners[1].Y - corners[0].Y) * (corners[2].X - corners[0].X)) > 0;
        }

        private static List<int> Known<T>(T?[] values) where T : struct
        {
            List<int> known = new List<int>();
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i].HasValue)
                {
                    known.Add(i);
                }
            }
            return known;
        }
    }
}
