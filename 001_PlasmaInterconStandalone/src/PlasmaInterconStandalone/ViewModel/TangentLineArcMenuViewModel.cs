using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, tangent line-arc: from a point LP on a line and a circle (centre C1, radius r),
    /// T1, the point where a line through LP touches the circle. A point outside the circle has
    /// two such points, the first being the one of the drawing (clockwise from LP as seen from the
    /// centre); Next/Previous Solution step through them. A point on the circle is its own
    /// tangent point, and a point inside the circle, or values not yet given, leave T1 UNKNOWN.
    /// </summary>
    public class TangentLineArcMenuViewModel : MainViewModel
    {
        private static readonly string[] names =
        {
            "LineXScreen", "LineYScreen", "CircleXScreen", "CircleYScreen", "RadiusScreen",
            "TanXScreen", "TanYScreen",
        };

        private readonly MathHelpFields fields;
        private readonly List<Point> solutions = new List<Point>();
        private int solution;

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public TangentLineArcMenuViewModel(MainViewModel context)
        {
            fields = new MathHelpFields(context, OnPropertyChanged);
        }

        /// <summary>
        /// Shows the other tangent point, after the last the first.
        /// </summary>
        public void NextSolution()
        {
            Step(1);
        }

        /// <summary>
        /// Shows the other tangent point, before the first the last.
        /// </summary>
        public void PrevSolution()
        {
            Step(-1);
        }

        /// <summary>
        /// Empties every box.
        /// </summary>
        public void ClearAll()
        {
            fields.Clear(names);
            solutions.Clear();
            solution = 0;
        }

        /// <summary>
        /// X of the point on the line (LP).
        /// </summary>
        public string LineXScreen
        {
            get { return fields.Get("LineXScreen"); }
            set { Type("LineXScreen", value); }
        }

        /// <summary>
        /// Y of the point on the line (LP).
        /// </summary>
        public string LineYScreen
        {
            get { return fields.Get("LineYScreen"); }
            set { Type("LineYScreen", value); }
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
        public string RadiusScreen
        {
            get { return fields.Get("RadiusScreen"); }
            set { Type("RadiusScreen", value); }
        }

        /// <summary>
        /// X of the tangent point (T1); found by the solver.
        /// </summary>
        public string TanXScreen
        {
            get { return fields.Get("TanXScreen"); }
        }

        /// <summary>
        /// Y of the tangent point (T1); found by the solver.
        /// </summary>
        public string TanYScreen
        {
            get { return fields.Get("TanYScreen"); }
        }

        private void Type(string name, string value)
        {
            fields.Type(name, value);
            Solve();
            Show();
        }

        private void Step(int by)
        {
            fields.ForgetEmptied();
            if (solutions.Count > 0)
            {
                solution = (solution + by + solutions.Count) % solutions.Count;
            }
            Show();
        }

        /// <summary>
        /// The radius to a tangent point is square to the line from LP, so the point lies
        /// acos(r / d) either side of the direction from the centre to LP, d being their distance.
        /// </summary>
        private void Solve()
        {
            solutions.Clear();
            if (fields.TryReadPoint("LineXScreen", "LineYScreen", out Point line) &&
                fields.TryReadPoint("CircleXScreen", "CircleYScreen", out Point centre) &&
                fields.TryReadRadius("RadiusScreen", out double radius))
            {
                double distance = Geometry.LineLength(centre, line);
                if (Geometry.RoundoffEqual(distance, radius, fields.Tolerance))
                {
                    solutions.Add(line);
                }
                else if (distance > radius)
                {
                    double toLine = MathHelp.MHFindAngle(centre, line);
                    double spread = Geometry.Degrees(Math.Acos(radius / distance));
                    solutions.Add(MathHelp.FindEndPoint(centre, radius, toLine - spread));
                    solutions.Add(MathHelp.FindEndPoint(centre, radius, toLine + spread));
                }
            }
            if (solution >= solutions.Count)
            {
                solution = 0;
            }
        }

        private void Show()
        {
            if (!fields.AnyTyped)
            {
                fields.ShowBlank(names);
            }
            else if (solutions.Count == 0)
            {
                fields.ShowUnknown("TanXScreen", "TanYScreen");
            }
            else
            {
                fields.Show("TanXScreen", "TanYScreen", solutions[solution]);
            }
        }
    }
}
