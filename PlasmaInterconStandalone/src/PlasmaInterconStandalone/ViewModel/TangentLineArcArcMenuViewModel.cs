using System;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, tangent line-arc-arc: a line touching both the circle of centre C1 and the circle
    /// of centre C2, each with its radius, at T1 on circle 1 and T2 on circle 2. Two circles
    /// apart have four such lines, the two outer ones first and then the two crossing between the
    /// circles; Next/Previous Solution step through them. Circles with no common tangent (one
    /// inside the other) leave T1 and T2 UNKNOWN.
    /// </summary>
    public class TangentLineArcArcMenuViewModel : MathHelpSolutionsViewModel<(Point Tan1, Point Tan2)>
    {
        private static readonly string[] names =
        {
            "Circle1XScreen", "Circle1YScreen", "Circle1RadiusScreen",
            "Circle2XScreen", "Circle2YScreen", "Circle2RadiusScreen",
            "Tan1XScreen", "Tan1YScreen", "Tan2XScreen", "Tan2YScreen",
        };

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public TangentLineArcArcMenuViewModel(MainViewModel context)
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
        /// X of where the line touches circle 1 (T1); found by the solver.
        /// </summary>
        public string Tan1XScreen
        {
            get { return fields.Get("Tan1XScreen"); }
        }

        /// <summary>
        /// Y of where the line touches circle 1 (T1); found by the solver.
        /// </summary>
        public string Tan1YScreen
        {
            get { return fields.Get("Tan1YScreen"); }
        }

        /// <summary>
        /// X of where the line touches circle 2 (T2); found by the solver.
        /// </summary>
        public string Tan2XScreen
        {
            get { return fields.Get("Tan2XScreen"); }
        }

        /// <summary>
        /// Y of where the line touches circle 2 (T2); found by the solver.
        /// </summary>
        public string Tan2YScreen
        {
            get { return fields.Get("Tan2YScreen"); }
        }

        /// <summary>
        /// The line n · p + c = 0 with unit normal n touches circle 1 when n · C1 + c = r1 and
        /// circle 2 when n · C2 + c = side · r2 (side 1: both circles on the same side of the line,
        /// -1: the line passes between them), so n · (C2 - C1) = side · r2 - r1; the touching
        /// points are C1 - r1 · n and C2 - side · r2 · n.
        /// </summary>
        protected override void FindSolutions()
        {
            Point centre1;
            double radius1;
            Point centre2;
            double radius2;
            bool haveCircle1 = fields.TryReadCircle("Circle1XScreen", "Circle1YScreen", "Circle1RadiusScreen", out centre1, out radius1);
            bool haveCircle2 = fields.TryReadCircle("Circle2XScreen", "Circle2YScreen", "Circle2RadiusScreen", out centre2, out radius2);
            Vector between = centre2 - centre1;
            double distance = between.Length;
            double tol = fields.Tolerance;

            if (haveCircle1 && haveCircle2 && distance > tol)
            {
                Vector along = between / distance;
                Vector left = new Vector(-along.Y, along.X);
                foreach (int side in new[] { 1, -1 })
                {
                    double cos = ((side * radius2) - radius1) / distance;
                    if (Math.Abs(cos) > 1 + (tol / distance))
                    {
                        continue;
                    }
                    cos = Math.Max(-1, Math.Min(1, cos));
                    double sin = Math.Sqrt(1 - (cos * cos));
                    foreach (int turn in new[] { 1, -1 })
                    {
                        Vector normal = (cos * along) + (turn * sin * left);
                        (Point Tan1, Point Tan2) line = (centre1 - (radius1 * normal), centre2 - (side * radius2 * normal));
                        if (!Solutions.Exists(s => MathHelpGeometry.Same(s.Tan1, line.Tan1, tol) && MathHelpGeometry.Same(s.Tan2, line.Tan2, tol)))
                        {
                            Solutions.Add(line);
                        }
                    }
                }
            }
        }

        protected override void Show()
        {
            if (!fields.AnyTyped)
            {
                fields.ShowBlank("Tan1XScreen", "Tan1YScreen", "Tan2XScreen", "Tan2YScreen");
            }
            else if (Solutions.Count == 0)
            {
                fields.ShowUnknown("Tan1XScreen", "Tan1YScreen", "Tan2XScreen", "Tan2YScreen");
            }
            else
            {
                fields.Show("Tan1XScreen", "Tan1YScreen", Current.Tan1);
                fields.Show("Tan2XScreen", "Tan2YScreen", Current.Tan2);
            }
        }
    }
}
