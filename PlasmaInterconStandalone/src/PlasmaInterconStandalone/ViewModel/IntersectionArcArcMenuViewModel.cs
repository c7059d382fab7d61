using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, intersection arc-arc: where the circle of centre C1 crosses the circle of centre
    /// C2, each with its radius. Both crossings are shown at once, I1 on the left going from C1 to
    /// C2; circles that only touch give the same point twice, and circles that do not meet (or
    /// are the same circle) leave them UNKNOWN.
    /// </summary>
    public class IntersectionArcArcMenuViewModel : MathHelpSolverViewModel
    {
        private static readonly string[] names =
        {
            "Circle1XScreen", "Circle1YScreen", "Circle1RadiusScreen",
            "Circle2XScreen", "Circle2YScreen", "Circle2RadiusScreen",
            "Intersection1XScreen", "Intersection1YScreen", "Intersection2XScreen", "Intersection2YScreen",
        };

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public IntersectionArcArcMenuViewModel(MainViewModel context)
            : base(context, names)
        {
        }

        /// <summary>
        /// X of circle 1's centre (C1).
        /// </summary>
        public string Circle1XScreen
        {
            get { return fields.Get("Circle1XScreen"); }
            set { Type("Circle1XScreen", value); }
        }

        /// <summary>
        /// Y of circle 1's centre (C1).
        /// </summary>
        public string Circle1YScreen
        {
            get { return fields.Get("Circle1YScreen"); }
            set { Type("Circle1YScreen", value); }
        }

        /// <summary>
        /// Circle 1's radius.
        /// </summary>
        public string Circle1RadiusScreen
        {
            get { return fields.Get("Circle1RadiusScreen"); }
            set { Type("Circle1RadiusScreen", value); }
        }

        /// <summary>
        /// X of circle 2's centre (C2).
        /// </summary>
        public string Circle2XScreen
        {
            get { return fields.Get("Circle2XScreen"); }
            set { Type("Circle2XScreen", value); }
        }

        /// <summary>
        /// Y of circle 2's centre (C2).
        /// </summary>
        public string Circle2YScreen
        {
            get { return fields.Get("Circle2YScreen"); }
            set { Type("Circle2YScreen", value); }
        }

        /// <summary>
        /// Circle 2's radius.
        /// </summary>
        public string Circle2RadiusScreen
        {
            get { return fields.Get("Circle2RadiusScreen"); }
            set { Type("Circle2RadiusScreen", value); }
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
            Point centre1;
            double radius1;
            Point centre2;
            double radius2;
            bool haveCircle1 = fields.TryReadCircle("Circle1XScreen", "Circle1YScreen", "Circle1RadiusScreen", out centre1, out radius1);
            bool haveCircle2 = fields.TryReadCircle("Circle2XScreen", "Circle2YScreen", "Circle2RadiusScreen", out centre2, out radius2);

            if (!fields.AnyTyped)
            {
                fields.ShowBlank("Intersection1XScreen", "Intersection1YScreen", "Intersection2XScreen", "Intersection2YScreen");
                return;
            }

            List<Point> crossings = new List<Point>();
            if (haveCircle1 && haveCircle2)
            {
                crossings = MathHelpGeometry.CircleCircle(centre1, radius1, centre2, radius2, fields.Tolerance);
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
