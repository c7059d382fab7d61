using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, tangent arc-arc-arc: circle 3 touching both circle 1 and circle 2 (each given by
    /// its centre, C1 and C2, and radius), at T1 on circle 1 and T2 on circle 2. Circle 3 is given
    /// by its radius, and the solver fills in the Y of its centre, or by that Y, and the solver
    /// fills in its radius; there is no box for its centre's X. Circle 3 may touch each circle
    /// from outside or inside, so there can be several answers (outside touching first);
    /// Next/Previous Solution step through them. With circle 3 not given, or no circle 3 that
    /// fits, T1 and T2 are UNKNOWN.
    /// </summary>
    public class TangentArcArcArcMenuViewModel : MathHelpSolutionsViewModel<(Point Centre, double Radius, Point Tan1, Point Tan2)>
    {
        private static readonly string[] names =
        {
            "Circle1XScreen", "Circle1YScreen", "Circle1RadiusScreen",
            "Circle2XScreen", "Circle2YScreen", "Circle2RadiusScreen",
            "Circle3YScreen", "Circle3RadiusScreen",
            "Tan1XScreen", "Tan1YScreen", "Tan2XScreen", "Tan2YScreen",
        };

        private string unknownName;

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public TangentArcArcArcMenuViewModel(MainViewModel context)
            : base(context, names)
        {
        }

        /// <summary>
        /// Empties every box and forgets the answers.
        /// </summary>
        public override void ClearAll()
        {
            base.ClearAll();
            unknownName = null;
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
        /// Y of circle 3's centre; filled in when only circle 3's radius is typed.
        /// </summary>
        public string Circle3YScreen
        {
            get { return fields.Get("Circle3YScreen"); }
            set { Type("Circle3YScreen", value); }
        }

        /// <summary>
        /// Circle 3's radius; filled in when only the Y of circle 3's centre is typed.
        /// </summary>
        public string Circle3RadiusScreen
        {
            get { return fields.Get("Circle3RadiusScreen"); }
            set { Type("Circle3RadiusScreen", value); }
        }

        /// <summary>
        /// X of where circle 3 touches circle 1 (T1); found by the solver.
        /// </summary>
        public string Tan1XScreen
        {
            get { return fields.Get("Tan1XScreen"); }
        }

        /// <summary>
        /// Y of where circle 3 touches circle 1 (T1); found by the solver.
        /// </summary>
        public string Tan1YScreen
        {
            get { return fields.Get("Tan1YScreen"); }
        }

        /// <summary>
        /// X of where circle 3 touches circle 2 (T2); found by the solver.
        /// </summary>
        public string Tan2XScreen
        {
            get { return fields.Get("Tan2XScreen"); }
        }

        /// <summary>
        /// Y of where circle 3 touches circle 2 (T2); found by the solver.
        /// </summary>
        public string Tan2YScreen
        {
            get { return fields.Get("Tan2YScreen"); }
        }

        /// <summary>
        /// Circle 3 touches circle i when its centre is ri + r3 (from outside) or |ri - r3| (one
        /// inside the other) from Ci.
        /// </summary>
        protected override void FindSolutions()
        {
            unknownName = null;
            Point centre1;
            double radius1;
            Point centre2;
            double radius2;
            double radius3;
            double y3;
            bool haveCircles = fields.TryReadCircle("Circle1XScreen", "Circle1YScreen", "Circle1RadiusScreen", out centre1, out radius1)
                & fields.TryReadCircle("Circle2XScreen", "Circle2YScreen", "Circle2RadiusScreen", out centre2, out radius2);
            bool radiusTyped = fields.IsTyped("Circle3RadiusScreen");
            bool yTyped = fields.IsTyped("Circle3YScreen");
            bool haveRadius = fields.TryReadRadius("Circle3RadiusScreen", out radius3);
            bool haveY = fields.TryRead("Circle3YScreen", out y3);
            double tol = fields.Tolerance;

            if (radiusTyped)
            {
                if (!yTyped)
                {
                    unknownName = "Circle3YScreen";
                }
                if (haveCircles && haveRadius && (haveY || !yTyped))
                {
                    SolveCentre(centre1, radius1, centre2, radius2, radius3, yTyped, y3, tol);
                }
            }
            else if (yTyped)
            {
                unknownName = "Circle3RadiusScreen";
                if (haveCircles && haveY)
                {
                    SolveRadius(centre1, radius1, centre2, radius2, y3, tol);
                }
            }
        }

        /// <summary>
        /// The centres of radius3 circles touching both circles: where the circles about C1 and C2
        /// at those distances cross, kept only at height y3 when that is typed too.
        /// </summary>
        private void SolveCentre(Point centre1, double radius1, Point centre2, double radius2, double radius3, bool yTyped, double y3, double tol)
        {
            foreach (double distance1 in new[] { radius1 + radius3, Math.Abs(radius1 - radius3) })
            {
                foreach (double distance2 in new[] { radius2 + radius3, Math.Abs(radius2 - radius3) })
                {
                    if (distance1 <= tol || distance2 <= tol)
                    {
                        continue;
                    }
                    foreach (Point centre3 in MathHelpGeometry.CircleCircle(centre1, distance1, centre2, distance2, tol))
                    {
                        if (!yTyped || Math.Abs(centre3.Y - y3) <= tol)
                        {
                            Add(centre1, radius1, centre2, radius2, centre3, radius3, tol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The circles with centre at height y touching both circles. With centre (x, y), radius r
        /// and signs si (1 outside, -1 inside), (x - xi)² + (y - yi)² = (ri + si·r)² for both
        /// circles; their difference is linear in x and r, which leaves a quadratic in r.
        /// </summary>
        private void SolveRadius(Point centre1, double radius1, Point centre2, double radius2, double y, double tol)
        {
            double height1 = (y - centre1.Y) * (y - centre1.Y);
            double height2 = (y - centre2.Y) * (y - centre2.Y);
            foreach (int sign1 in new[] { 1, -1 })
            {
                foreach (int sign2 in new[] { 1, -1 })
                {
                    // a·x + b·r = e
                    double a = 2 * (centre2.X - centre1.X);
                    double b = -2 * ((sign1 * radius1) - (sign2 * radius2));
                    double e = (radius1 * radius1) - (radius2 * radius2) - (centre1.X * centre1.X) + (centre2.X * centre2.X) - height1 + height2;
                    List<(double X, double R)> found = new List<(double X, double R)>();
                    if (Math.Abs(a) > 1e-9)
                    {
                        // x = p + q·r, put into circle 1's equation.
                        double p = e / a;
                        double q = -b / a;
                        double m = p - centre1.X;
                        foreach (double r in Geometry.QuadraticRoots((q * q) - 1, 2 * ((m * q) - (sign1 * radius1)), (m * m) + height1 - (radius1 * radius1)))
                        {
                            found.Add((p + (q * r), r));
                        }
                    }
                    else if (Math.Abs(b) > 1e-9)
                    {
                        double r = e / b;
                        double across = ((radius1 + (sign1 * r)) * (radius1 + (sign1 * r))) - height1;
                        if (across >= -tol * tol)
                        {
                            double half = Math.Sqrt(Math.Max(0, across));
                            found.Add((centre1.X - half, r));
                            found.Add((centre1.X + half, r));
                        }
                    }
                    foreach ((double X, double R) circle in found)
                    {
                        Point centre3 = new Point(circle.X, y);
                        if (circle.R > tol
                            && Math.Abs((centre3 - centre1).Length - Math.Abs(radius1 + (sign1 * circle.R))) <= tol
                            && Math.Abs((centre3 - centre2).Length - Math.Abs(radius2 + (sign2 * circle.R))) <= tol)
                        {
                            Add(centre1, radius1, centre2, radius2, centre3, circle.R, tol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds circle 3 with its touching points, once; a circle 3 sharing its centre with circle
        /// 1 or 2 has no touching point and is left out.
        /// </summary>
        private void Add(Point centre1, double radius1, Point centre2, double radius2, Point centre3, double radius3, double tol)
        {
            Point tan1;
            Point tan2;
            if (Solutions.Exists(s => MathHelpGeometry.Same(s.Centre, centre3, tol) && Math.Abs(s.Radius - radius3) <= tol))
            {
                return;
            }
            if (MathHelpGeometry.TouchPoint(centre1, radius1, centre3, radius3, out tan1) && MathHelpGeometry.TouchPoint(centre2, radius2, centre3, radius3, out tan2))
            {
                Solutions.Add((centre3, radius3, tan1, tan2));
            }
        }

        protected override void Show()
        {
            if (!fields.AnyTyped)
            {
                fields.ShowBlank(names);
                return;
            }
            foreach (string name in new[] { "Circle3YScreen", "Circle3RadiusScreen" })
            {
                if (name != unknownName)
                {
                    fields.ShowBlank(name);
                }
                else if (Solutions.Count == 0)
                {
                    fields.ShowUnknown(name);
                }
                else
                {
                    fields.Show(name, name == "Circle3YScreen" ? Current.Centre.Y : Current.Radius);
                }
            }
            if (Solutions.Count == 0)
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
