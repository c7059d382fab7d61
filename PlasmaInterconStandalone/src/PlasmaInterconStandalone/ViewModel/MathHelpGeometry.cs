using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The crossings and touching points the tangent and intersection solvers of math help are
    /// built from. Lines are a point and a unit direction; tol is how far a point may miss a line
    /// or circle and still count as on it, so values typed rounded still touch.
    /// </summary>
    internal static class MathHelpGeometry
    {
        /// <summary>
        /// Where the line through start with unit direction crosses the circle: none, one point
        /// when the line only touches it, or two in the order met going along direction.
        /// </summary>
        public static List<Point> LineCircle(Point start, Vector direction, Point centre, double radius, double tol)
        {
            List<Point> points = new List<Point>();
            Vector toStart = start - centre;
            double along = toStart * direction;
            // Distance from the centre to the line.
            double off = Math.Abs(Vector.CrossProduct(toStart, direction));
            if (off > radius + tol)
            {
                return points;
            }
            if (Math.Abs(off - radius) <= tol)
            {
                points.Add(start - (along * direction));
                return points;
            }
            double half = Math.Sqrt((radius * radius) - (off * off));
            points.Add(start + ((-along - half) * direction));
            points.Add(start + ((-along + half) * direction));
            return points;
        }

        /// <summary>
        /// Where two circles cross: none (also for two equal circles, which share every point),
        /// one where they only touch, or two, the first on the left of the way from centre1 to
        /// centre2.
        /// </summary>
        public static List<Point> CircleCircle(Point centre1, double radius1, Point centre2, double radius2, double tol)
        {
            List<Point> points = new List<Point>();
            Vector between = centre2 - centre1;
            double distance = between.Length;
            if (distance <= tol || distance > radius1 + radius2 + tol || distance < Math.Abs(radius1 - radius2) - tol)
            {
                return points;
            }
            Vector along = between / distance;
            Vector left = new Vector(-along.Y, along.X);
            double toChord = ((distance * distance) + (radius1 * radius1) - (radius2 * radius2)) / (2 * distance);
            Point foot = centre1 + (toChord * along);
            if (CirclesTouch(distance, radius1, radius2, tol))
            {
                points.Add(foot);
                return points;
            }
            double half = Math.Sqrt(Math.Max(0, (radius1 * radius1) - (toChord * toChord)));
            points.Add(foot + (half * left));
            points.Add(foot - (half * left));
            return points;
        }

        /// <summary>
        /// True when two circles whose centres are distance apart touch: from outside (distance
        /// r1 + r2) or one inside the other (distance |r1 - r2|), within tol.
        /// </summary>
        public static bool CirclesTouch(double distance, double radius1, double radius2, double tol)
        {
            return Math.Abs(distance - (radius1 + radius2)) <= tol || Math.Abs(distance - Math.Abs(radius1 - radius2)) <= tol;
        }

        /// <summary>
        /// Where two touching circles meet: on the line through both centres, the point of circle
        /// a that lies radiusB from centreB (outside touching or one inside the other). False when
        /// the centres coincide.
        /// </summary>
        public static bool TouchPoint(Point centreA, double radiusA, Point centreB, double radiusB, out Point touch)
        {
            Vector between = centreB - centreA;
            touch = centreA;
            if (between.Length <= 1e-12)
            {
                return false;
            }
            between.Normalize();
            Point near = centreA + (radiusA * between);
            Point far = centreA - (radiusA * between);
            touch = Math.Abs((near - centreB).Length - radiusB) <= Math.Abs((far - centreB).Length - radiusB) ? near : far;
            return true;
        }

        /// <summary>
        /// Where the line through start1 along direction1 crosses the line through start2 along
        /// direction2; false for parallel lines.
        /// </summary>
        public static bool LineLine(Point start1, Vector direction1, Point start2, Vector direction2, out Point crossing)
        {
            crossing = start1;
            double cross = Vector.CrossProduct(direction1, direction2);
            if (Math.Abs(cross) <= 1e-12)
            {
                return false;
            }
            double along = Vector.CrossProduct(start2 - start1, direction2) / cross;
            crossing = start1 + (along * direction1);
            return true;
        }

        /// <summary>
        /// True when the two points are within tol of each other on both axes.
        /// </summary>
        public static bool Same(Point a, Point b, double tol)
        {
            return Geometry.PointsEqual(a, b, tol);
        }
    }
}
