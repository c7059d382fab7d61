using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Arc arithmetic for the arc events, the frames, the leads, the graph and the DXF import. An
    /// arc runs from a start point round a centre, "CW" or "CCW", through a sweep given in degrees
    /// (0 up to 360). The drawing's Y axis grows upward, so CCW is the direction of growing angles.
    /// </summary>
    public static class ArcCalc
    {
        /// <summary>
        /// The largest sweep drawn by one cubic Bezier segment; a quarter circle keeps the
        /// approximation within 0.03 % of the radius.
        /// </summary>
        private const double MaxSegmentDegrees = 90;

        /// <summary>
        /// Cubic Bezier points of the arc from start round center through angle degrees, clockwise
        /// or not, in the layout PolyBezierTo takes: for each segment of at most 90 degrees two
        /// control points and then its end point; the start point itself is not in the list. The
        /// last point is end, so the curve closes exactly on it (a full circle passes start twice
        /// with an angle of 360). The sweep is the size of angle; a zero sweep or radius gives one
        /// straight segment from start to end.
        /// </summary>
        public static List<Point> CalculateBezierPoints(Point center, Point start, Point end, double radius, double angle, bool clockwise)
        {
            List<Point> points = new List<Point>();
            double sweepDegrees = Math.Abs(angle);

            if (double.IsNaN(sweepDegrees) || sweepDegrees < 1e-12 || radius <= 0 || double.IsNaN(radius))
            {
                points.Add(start);
                points.Add(end);
                points.Add(end);
                return points;
            }

            int segments = Math.Max(1, (int)Math.Ceiling((sweepDegrees - 1e-9) / MaxSegmentDegrees));
            double step = Geometry.Radians(sweepDegrees / segments) * (clockwise ? -1 : 1);
            // Control points sit on the tangents at 4/3·tan(step/4) of the radius from each end.
            double handle = 4.0 / 3.0 * Math.Tan(step / 4.0) * radius;
            double startAngle = Math.Atan2(start.Y - center.Y, start.X - center.X);

            for (int i = 0; i < segments; i++)
            {
                double a0 = startAngle + (i * step);
                double a1 = a0 + step;
                Point p0 = new Point(center.X + (radius * Math.Cos(a0)), center.Y + (radius * Math.Sin(a0)));
                Point p3 = i == segments - 1 ? end : new Point(center.X + (radius * Math.Cos(a1)), center.Y + (radius * Math.Sin(a1)));

                if (i == 0)
                {
                    p0 = start;
                }

                points.Add(new Point(p0.X - (handle * Math.Sin(a0)), p0.Y + (handle * Math.Cos(a0))));
                points.Add(new Point(p3.X + (handle * Math.Sin(a1)), p3.Y - (handle * Math.Cos(a1))));
                points.Add(p3);
            }

            return points;
        }

        /// <summary>
        /// Solves the arc given by its start, end, radius, direction and arcAngleLess ("YES" for a
        /// sweep of at most 180 degrees, anything else for more). Returns status 0 and the centre's
        /// X and Y and the arc's mid point (halfway along it); status 1 when the radius is not
        /// positive or start and end coincide, status 2 when the chord is longer than the diameter.
        /// A chord longer than the diameter only by rounding is taken as a half circle.
        /// </summary>
        public static (int, double, double, Point) EPandRValues(double radius, Point start, Point end, string arcDir, string arcAngleLess)
        {
            radius = Math.Abs(radius);
            double chord = Geometry.LineLength(start, end);

            if (radius < 1e-12 || chord < 1e-12)
            {
                return (1, 0, 0, new Point());
            }

            double halfChord = chord / 2.0;

            if (halfChord > radius * (1 + 1e-9) + 1e-12)
            {
                return (2, 0, 0, new Point());
            }

            double distance = Math.Sqrt(Math.Max(0, (radius * radius) - (halfChord * halfChord)));
            Point chordMid = new Point((start.X + end.X) / 2.0, (start.Y + end.Y) / 2.0);
            // Left of the chord's direction.
            double leftX = -(end.Y - start.Y) / chord;
            double leftY = (end.X - start.X) / chord;
            bool clockwise = arcDir == "CW";
            bool minor = arcAngleLess == "YES";
            // A CCW arc of at most 180 degrees turns round a centre on the chord's left side.
            double side = (clockwise ^ minor) ? 1 : -1;
            Point center = new Point(chordMid.X + (side * distance * leftX), chordMid.Y + (side * distance * leftY));

            return (0, center.X, center.Y, MidPoint(center, start, end, arcDir));
        }

        /// <summary>
        /// Solves the arc given by its start, centre, end and direction. Returns status 0, the
        /// radius, the sweep in degrees (360 when end is start) and the arc's mid point (halfway
        /// along it); status 1 when start lies on the centre, status 2 when end is not as far from
        /// the centre as start.
        /// </summary>
        public static (int, double, double, Point) CPandEPValues(Point start, Point center, Point end, string arcDir)
        {
            double radius = Geometry.LineLength(center, start);

            if (radius < 1e-12)
            {
                return (1, 0, 0, new Point());
            }

            double endRadius = Geometry.LineLength(center, end);

            if (Math.Abs(endRadius - radius) > 1e-6 * Math.Max(1, radius))
            {
                return (2, radius, 0, new Point());
            }

            return (0, radius, Sweep(center, start, end, arcDir), MidPoint(center, start, end, arcDir));
        }

        /// <summary>
        /// The sweep in degrees, above 0 and up to 360, from start to end round center in the
        /// direction arcDir ("CW" or anything else for CCW). Coincident start and end give 360.
        /// </summary>
        public static double Sweep(Point center, Point start, Point end, string arcDir)
        {
            double a0 = Math.Atan2(start.Y - center.Y, start.X - center.X);
            double a1 = Math.Atan2(end.Y - center.Y, end.X - center.X);
            double sweep = arcDir == "CW" ? a0 - a1 : a1 - a0;

            while (sweep <= 1e-12)
            {
                sweep += 2 * Math.PI;
            }

            while (sweep > 2 * Math.PI + 1e-12)
            {
                sweep -= 2 * Math.PI;
            }

            return Geometry.Degrees(sweep);
        }

        /// <summary>
        /// The point halfway along the arc from start to end round center in the direction arcDir.
        /// </summary>
        public static Point MidPoint(Point center, Point start, Point end, string arcDir)
        {
            return PointOnArc(center, start, Sweep(center, start, end, arcDir) / 2.0, arcDir);
        }

        /// <summary>
        /// The point reached from start by turning round center through degrees in the direction
        /// arcDir ("CW" or anything else for CCW).
        /// </summary>
        public static Point PointOnArc(Point center, Point start, double degrees, string arcDir)
        {
            double turn = Geometry.Radians(degrees) * (arcDir == "CW" ? -1 : 1);
            double cos = Math.Cos(turn);
            double sin = Math.Sin(turn);
            double dx = start.X - center.X;
            double dy = start.Y - center.Y;
            return new Point(center.X + (dx * cos) - (dy * sin), center.Y + (dx * sin) + (dy * cos));
        }
    }
}
