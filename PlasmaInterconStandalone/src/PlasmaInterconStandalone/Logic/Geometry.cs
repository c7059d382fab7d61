using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Plain plane geometry shared by the events, the graph and the DXF code. The drawing's Y axis
    /// grows upward, so angles run counter-clockwise from +X and a positive signed area is a
    /// counter-clockwise path.
    /// </summary>
    public static class Geometry
    {
        /// <summary>
        /// Degrees to radians: 180 gives π.
        /// </summary>
        public static double Radians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        /// <summary>
        /// Radians to degrees: π gives 180.
        /// </summary>
        public static double Degrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>
        /// The real roots of a·t² + b·t + c = 0, smallest first. A zero a leaves the one root of
        /// b·t + c = 0 (none when b is zero too); a negative discriminant gives an empty list and a
        /// zero one a single root.
        /// </summary>
        public static List<double> QuadraticRoots(double a, double b, double c)
        {
            List<double> roots = new List<double>();

            if (a == 0)
            {
                if (b != 0)
                {
                    roots.Add(-c / b);
                }

                return roots;
            }

            double discriminant = (b * b) - (4 * a * c);

            if (discriminant < 0)
            {
                return roots;
            }

            if (discriminant == 0)
            {
                roots.Add(-b / (2 * a));
                return roots;
            }

            double sqrt = Math.Sqrt(discriminant);
            double root1 = (-b - sqrt) / (2 * a);
            double root2 = (-b + sqrt) / (2 * a);
            roots.Add(Math.Min(root1, root2));
            roots.Add(Math.Max(root1, root2));
            return roots;
        }

        /// <summary>
        /// Direction from start to end, counter-clockwise from +X. Mode 1 gives degrees from 0 up
        /// to 360 ((0,0) to (0,-5) gives 270); any other mode gives radians from 0 up to 2π.
        /// Coincident points give 0.
        /// </summary>
        public static double Angle(int mode, Point start, Point end)
        {
            double radians = Math.Atan2(end.Y - start.Y, end.X - start.X);

            if (radians < 0)
            {
                radians += 2 * Math.PI;
            }

            if (mode == 1)
            {
                double degrees = Degrees(radians);
                return degrees >= 360 ? degrees - 360 : degrees;
            }

            return radians;
        }

        /// <summary>
        /// Distance between (x1, y1) and (x2, y2).
        /// </summary>
        public static double LineLength(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            return Math.Sqrt((dx * dx) + (dy * dy));
        }

        /// <summary>
        /// Distance between two points.
        /// </summary>
        public static double LineLength(Point start, Point end)
        {
            return LineLength(start.X, start.Y, end.X, end.Y);
        }

        /// <summary>
        /// True when both coordinates of the two points differ by no more than tolerance.
        /// </summary>
        public static bool PointsEqual(Point a, Point b, double tolerance)
        {
            return RoundoffEqual(a.X, b.X, tolerance) && RoundoffEqual(a.Y, b.Y, tolerance);
        }

        /// <summary>
        /// True when a and b differ by no more than tolerance.
        /// </summary>
        public static bool RoundoffEqual(double a, double b, double tolerance)
        {
            return Math.Abs(a - b) <= tolerance;
        }

        /// <summary>
        /// The direction, "CW" or "CCW", in which the sub-events of a group run round, from the
        /// signed area they enclose (shoelace sum over their shadow start and end points). An arc
        /// adds the circular segment between its chord and its curve, a Bezier curve follows its
        /// control points, and a circle or rectangle frame adds its own area in its CutDir. Rapids
        /// only close the path. A path that encloses nothing counts as "CW".
        /// </summary>
        public static string DetermineCutDirectionOfSubEvents(Data data)
        {
            double doubleArea = 0;

            foreach (Data subEvent in data.SubEvents)
            {
                Point start = new Point(subEvent.ShadowStartX, subEvent.ShadowStartY);
                Point end = new Point(subEvent.ShadowEndX, subEvent.ShadowEndY);

                switch (subEvent.Type)
                {
                    case Data.Shape.Line:
                    case Data.Shape.Rapid:
                        doubleArea += Cross(start, end);
                        break;
                    case Data.Shape.Arc:
                        doubleArea += Cross(start, end);
                        double sweep = Radians(Math.Abs(subEvent.ArcAngle));
                        double segment = subEvent.ArcRad * subEvent.ArcRad * (sweep - Math.Sin(sweep));
                        doubleArea += subEvent.ArcDir == "CW" ? -segment : segment;
                        break;
                    case Data.Shape.Bezier:
                        Point previous = start;
                        foreach (Point control in subEvent.EventBezierPoints)
                        {
                            doubleArea += Cross(previous, control);
                            previous = control;
                        }

                        doubleArea += Cross(previous, end);
                        break;
                    case Data.Shape.Circ:
                        double circleArea = 2 * Math.PI * subEvent.CircFrameDia * subEvent.CircFrameDia / 4.0;
                        doubleArea += subEvent.CutDir == "CW" ? -circleArea : circleArea;
                        break;
                    case Data.Shape.Rect:
                        double rectArea = 2 * subEvent.RectFrameLength * subEvent.RectFrameWidth;
                        doubleArea += subEvent.CutDir == "CW" ? -rectArea : rectArea;
                        break;
                }
            }

            // The path is closed from the last end back to the first start, whatever lies between.
            Point first = new Point();
            Point last = new Point();
            bool found = false;

            foreach (Data subEvent in data.SubEvents)
            {
                if (subEvent.Type == Data.Shape.Line || subEvent.Type == Data.Shape.Rapid || subEvent.Type == Data.Shape.Arc || subEvent.Type == Data.Shape.Bezier)
                {
                    if (!found)
                    {
                        first = new Point(subEvent.ShadowStartX, subEvent.ShadowStartY);
                        found = true;
                    }

                    last = new Point(subEvent.ShadowEndX, subEvent.ShadowEndY);
                }
            }

            if (found)
            {
                doubleArea += Cross(last, first);
            }

            return doubleArea > 0 ? "CCW" : "CW";
        }

        /// <summary>
        /// The shoelace term of the edge from a to b: twice the signed area of the triangle it
        /// makes with the origin.
        /// </summary>
        private static double Cross(Point a, Point b)
        {
            return (a.X * b.Y) - (b.X * a.Y);
        }

        /// <summary>
        /// A point in space, used by the graph's view rotation.
        /// </summary>
        public class Point3D
        {
            /// <summary>
            /// X coordinate.
            /// </summary>
            public double X { get; set; }

            /// <summary>
            /// Y coordinate.
            /// </summary>
            public double Y { get; set; }

            /// <summary>
            /// Z coordinate.
            /// </summary>
            public double Z { get; set; }
        }
    }
}
