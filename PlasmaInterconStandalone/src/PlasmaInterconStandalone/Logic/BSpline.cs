using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// A B-spline curve as a DXF SPLINE gives it: control points, knot vector and degree (weights
    /// are not kept). <see cref="ConvertToBezierFriendlySpline"/> rewrites it as a chain of cubic
    /// Bézier segments that share their end points, the form the DXF import cuts into Bézier events.
    /// </summary>
    public class BSpline
    {
        private int degree;

        /// <summary>
        /// Creates a spline. The lists are kept, not copied: the conversion rewrites them in place,
        /// so a caller holding the knot list sees the new knots.
        /// </summary>
        /// <param name="controlPoints">The control points, in order.</param>
        /// <param name="knots">The knot vector, non-decreasing, with control points + degree + 1 values.</param>
        /// <param name="degree">The degree: 1 for straight segments, 2 quadratic, 3 cubic, and so on.</param>
        public BSpline(List<Point> controlPoints, List<double> knots, int degree)
        {
            ControlPoints = controlPoints;
            Knots = knots;
            this.degree = degree;
        }

        /// <summary>
        /// The control points. After <see cref="ConvertToBezierFriendlySpline"/> they are the cubic
        /// Bézier points P0, P1, P2, P3, P4, ...: each segment is the end point of the one before and
        /// the next three points, so n segments have 3n + 1 points.
        /// </summary>
        public List<Point> ControlPoints { get; set; }

        /// <summary>
        /// The knot vector. After <see cref="ConvertToBezierFriendlySpline"/> it is the cubic Bézier
        /// knot vector of the same parameter range: its first and last values four times and each
        /// inner segment break three times.
        /// </summary>
        public List<double> Knots { get; set; }

        /// <summary>
        /// Rewrites the spline as a chain of cubic Bézier segments over the curve's parameter range
        /// (from the knot at the degree to the knot at the control point count), one per knot span of
        /// non-zero length. Each span's Bézier points come from the spline's blossom. Degrees 1 and 2
        /// are raised to 3 exactly; a higher degree is matched by cubics with the same ends and end
        /// tangents over four pieces of each span. With fewer than two control points nothing changes.
        /// </summary>
        public void ConvertToBezierFriendlySpline()
        {
            int count = ControlPoints.Count;
            if (count < 2)
            {
                return;
            }

            List<Point> bezierPoints = new List<Point>();
            List<double> bezierKnots = new List<double>();
            // A degree above 3 is only approximated by cubics, so each span is split into pieces to
            // keep the approximation close.
            int pieces = degree > 3 ? 4 : 1;
            for (int span = degree; span < count; span++)
            {
                double spanStart = Knots[span];
                double spanEnd = Knots[span + 1];
                if (spanEnd <= spanStart)
                {
                    continue;
                }
                for (int piece = 0; piece < pieces; piece++)
                {
                    double from = spanStart + (spanEnd - spanStart) * piece / pieces;
                    double to = piece == pieces - 1 ? spanEnd : spanStart + (spanEnd - spanStart) * (piece + 1) / pieces;
                    Point[] cubic = ToCubic(SpanBezierPoints(span, from, to));
                    if (bezierPoints.Count == 0)
                    {
                        bezierPoints.Add(cubic[0]);
                        bezierKnots.AddRange(new[] { from, from, from, from });
                    }
                    else
                    {
                        bezierKnots.AddRange(new[] { from, from, from });
                    }
                    bezierPoints.Add(cubic[1]);
                    bezierPoints.Add(cubic[2]);
                    bezierPoints.Add(cubic[3]);
                }
            }
            double end = Knots[count];
            bezierKnots.AddRange(new[] { end, end, end, end });

            degree = 3;
            ControlPoints = bezierPoints;
            Knots.Clear();
            Knots.AddRange(bezierKnots);
        }

        /// <summary>
        /// Gets the Bézier points, of the spline's degree, of the curve between parameters
        /// <paramref name="from"/> and <paramref name="to"/> inside knot span <paramref name="span"/>:
        /// point j is the blossom at (from, ..., from, to, ..., to) with j values of to.
        /// </summary>
        private Point[] SpanBezierPoints(int span, double from, double to)
        {
            Point[] points = new Point[degree + 1];
            double[] arguments = new double[degree];
            for (int j = 0; j <= degree; j++)
            {
                for (int r = 0; r < degree; r++)
                {
                    arguments[r] = r < degree - j ? from : to;
                }
                points[j] = Blossom(span, arguments);
            }
            return points;
        }

        /// <summary>
        /// Evaluates the blossom of the spline's piece on knot span <paramref name="span"/> at the
        /// given arguments, by de Boor's scheme with one argument per level. With every argument equal
        /// to t it is the curve's point at t.
        /// </summary>
        private Point Blossom(int span, double[] arguments)
        {
            Point[] points = new Point[degree + 1];
            for (int i = 0; i <= degree; i++)
            {
                points[i] = ControlPoints[span - degree + i];
            }
            for (int level = 1; level <= degree; level++)
            {
                double t = arguments[level - 1];
                for (int i = degree; i >= level; i--)
                {
                    int knot = span - degree + i;
                    double alpha = (t - Knots[knot]) / (Knots[knot + degree + 1 - level] - Knots[knot]);
                    points[i] = new Point(
                        (1 - alpha) * points[i - 1].X + alpha * points[i].X,
                        (1 - alpha) * points[i - 1].Y + alpha * points[i].Y);
                }
            }
            return points[degree];
        }

        /// <summary>
        /// Turns Bézier points of the spline's degree into cubic ones with the same ends and end
        /// tangents: exact for degrees 1 to 3.
        /// </summary>
        private Point[] ToCubic(Point[] points)
        {
            if (degree == 3)
            {
                return points;
            }
            Point first = points[0];
            Point last = points[degree];
            double scale = degree / 3.0;
            return new[]
            {
                first,
                new Point(first.X + scale * (points[1].X - first.X), first.Y + scale * (points[1].Y - first.Y)),
                new Point(last.X + scale * (points[degree - 1].X - last.X), last.Y + scale * (points[degree - 1].Y - last.Y)),
                last
            };
        }
    }
}
