using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, intersection line-arc: where the line through P1 and P2 (or through one of them
    /// at the given angle in degrees) crosses the circle of centre C1 and radius r. Both crossings
    /// are shown at once, I1 first going along the line (from P1 towards P2, or along the angle);
    /// a line that only touches the circle gives the same point twice, and one that misses it
    /// leaves them UNKNOWN. From two points the angle box is filled in.
    /// </summary>
    public class IntersectionLineArcMenuViewModel : MathHelpSolverViewModel
    {
        private static readonly string[] names =
        {
            "CircleXScreen", "CircleYScreen", "CircleRadiusScreen",
            "LineX1Screen", "LineY1Screen", "LineX2Screen", "LineY2Screen", "LineAngleScreen",
            "Intersection1XScreen", "Intersection1YScreen", "Intersection2XScreen", "Intersection2YScreen",
        };

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public IntersectionLineArcMenuViewModel(MainViewModel context)
            : base(context, names)
        {
        }

        /// <summary>
        /// X of the circle's centre (C1).
        /// </summary>
        public string CircleXScreen
        {
            get { return fields.Get("CircleXScreen"); }
            set { Type("CircleXScreen", value); }
        }

        /// <summary>
        /// Y of the circle's centre (C1).
        /// </summary>
        public string CircleYScreen
        {
            get { return fields.Get("CircleYScreen"); }
            set { Type("CircleYScreen", value); }
        }

        /// <summary>
        /// The circle's radius (r).
        /// </summary>
        public string CircleRadiusScreen
        {
            get { return fields.Get("CircleRadiusScreen"); }
            set { Type("CircleRadiusScreen", value); }
        }

        /// <summary>
        /// X of the line's first point (P1).
        /// </summary>
        public string LineX1Screen
        {
            get { return fields.Get("LineX1Screen"); }
            set { Type("LineX1Screen", value); }
        }

        /// <summary>
        /// Y of the line's first point (P1).
        /// </summary>
        public string LineY1Screen
        {
            get { return fields.Get("LineY1Screen"); }
            set { Type("LineY1Screen", value); }
        }

        /// <summary>
        /// X of the line's second point (P2).
        /// </summary>
        public string LineX2Screen
        {
            get { return fields.Get("LineX2Screen"); }
            set { Type("LineX2Screen", value); }
        }

        /// <summary>
        /// Y of the line's second point (P2).
        /// </summary>
        public string LineY2Screen
        {
            get { return fields.Get("LineY2Screen"); }
            set { Type("LineY2Screen", value); }
        }

        /// <summary>
        /// Direction of the line in degrees, counter-clockwise from +X; filled in from its two
        /// points.
        /// </summary>
        public string LineAngleScreen
        {
            get { return fields.Get("LineAngleScreen"); }
            set { Type("LineAngleScreen", value); }
        }

        /// <summary>
        /// X of the first crossing (I1); found by the solver.
        /// </summary>
        public string Intersection1XScreen
        {
            get { return fields.Get("Intersection1XScreen"); }
        }

        /// <summary>
        /// Y of the first crossing (I1); found by the solver.
        /// </summary>
        public string Intersection1YScreen
        {
            get { return fields.Get("Intersection1YScreen"); }
        }

        /// <summary>
        /// X of the second crossing (I2); found by the solver.
        /// </summary>
        public string Intersection2XScreen
        {
            get { return fields.Get("Intersection2XScreen"); }
        }

        /// <summary>
        /// Y of the second crossing (I2); found by the solver.
        /// </summary>
        public string Intersection2YScreen
        {
            get { return fields.Get("Intersection2YScreen"); }
        }

        /// <summary>
        /// Reads the boxes and shows both crossings found.
        /// </summary>
        protected override void Solve()
        {
            Point start;
            Vector direction;
            Point centre;
            double radius;
            bool haveLine = fields.TryReadLine("LineX1Screen", "LineY1Screen", "LineX2Screen", "LineY2Screen", "LineAngleScreen", out start, out direction);
            bool haveCircle = fields.TryReadCircle("CircleXScreen", "CircleYScreen", "CircleRadiusScreen", out centre, out radius);

            if (!fields.AnyTyped)
            {
                fields.ShowBlank("Intersection1XScreen", "Intersection1YScreen", "Intersection2XScreen", "Intersection2YScreen");
                return;
            }

            List<Point> crossings = new List<Point>();
            if (haveLine && haveCircle)
            {
                crossings = MathHelpGeometry.LineCircle(start, direction, centre, radius, fields.Tolerance);
            }

            if (crossings.Count == 0)
            {
                fields.ShowUnknown("Intersection1XScreen", "Intersection1YScreen", "Intersection2XScreen", "Intersection2YScreen");
                return;
            }
            fields.Show("Intersection1XScreen", "Intersection1YScreen", crossings[0]);
            fields.Show("Intersection2XScreen", "Intersection2YScreen", crossings[crossings.Count - 1]);
        }
    }
}
