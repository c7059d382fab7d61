using System;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, tangent arc-arc: circle 2 touching circle 1, each given by its centre (C1, C2)
    /// and radius, and T1, the point where they touch. Leave one of the six values empty and the
    /// solver fills it in so that the circles touch: circle 2's radius from its centre, or, for a
    /// circle 2 of given radius, the missing coordinate of its centre. The circles may touch
    /// from outside or one inside the other, so there can be several answers, outside touching
    /// first; Next/Previous Solution step through them. With all six given, T1 is shown when the
    /// circles touch. Anything else leaves T1 (and the empty box) UNKNOWN.
    /// </summary>
    public class TangentArcArcMenuViewModel : MathHelpSolutionsViewModel<(double Value, Point Tan)>
    {
        private static readonly string[] inputs =
        {
            "Circle1XScreen", "Circle1YScreen", "Circle1RadiusScreen",
            "Circle2XScreen", "Circle2YScreen", "Circle2RadiusScreen",
        };

        private static readonly string[] names =
        {
            "Circle1XScreen", "Circle1YScreen", "Circle1RadiusScreen",
            "Circle2XScreen", "Circle2YScreen", "Circle2RadiusScreen",
            "TanXScreen", "TanYScreen",
        };

        private string unknownName;

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public TangentArcArcMenuViewModel(MainViewModel context)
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
        /// X of where the circles touch (T1); found by the solver.
        /// </summary>
        public string TanXScreen
        {
            get { return fields.Get("TanXScreen"); }
        }

        /// <summary>
        /// Y of where the circles touch (T1); found by the solver.
        /// </summary>
        public string TanYScreen
        {
            get { return fields.Get("TanYScreen"); }
        }

        /// <summary>
        /// Two circles touch when their centres are r1 + r2 apart (from outside) or |r1 - r2|
        /// apart (one inside the other); the one value not typed is found from that.
        /// </summary>
        protected override void FindSolutions()
        {
            unknownName = null;
            double tol = fields.Tolerance;
            double[] values = new double[inputs.Length];
            bool readable = true;
            int missing = -1;
            int missingCount = 0;
            for (int i = 0; i < inputs.Length; i++)
            {
                if (!fields.IsTyped(inputs[i]))
                {
                    missing = i;
                    missingCount++;
                }
                else if (!fields.TryRead(inputs[i], out values[i]) || (i % 3 == 2 && values[i] <= 0))
                {
                    readable = false;
                }
            }

            if (missingCount == 1)
            {
                unknownName = inputs[missing];
                if (readable)
                {
                    if (missing % 3 == 2)
                    {
                        SolveRadius(values, missing, tol);
                    }
                    else
                    {
                        SolveCoordinate(values, missing, tol);
                    }
                }
            }
            else if (missingCount == 0 && readable)
            {
                Point centre1 = new Point(values[0], values[1]);
                Point centre2 = new Point(values[3], values[4]);
                double distance = (centre2 - centre1).Length;
                Point tan;
                bool touch = MathHelpGeometry.CirclesTouch(distance, values[2], values[5], tol);
                if (touch && distance > tol && MathHelpGeometry.TouchPoint(centre1, values[2], centre2, values[5], out tan))
                {
                    Solutions.Add((double.NaN, tan));
                }
            }
        }

        /// <summary>
        /// The radius at values[missing] of the circle whose centre is known: the centres' distance
        /// less the other radius (touching from outside), plus it (enclosing the other circle), or
        /// the other radius less the distance (inside the other circle).
        /// </summary>
        private void SolveRadius(double[] values, int missing, double tol)
        {
            int other = missing == 2 ? 3 : 0;
            double otherRadius = values[other + 2];
            double distance = (new Point(values[3], values[4]) - new Point(values[0], values[1])).Length;
            if (distance <= tol)
            {
                return;
            }
            foreach (double radius in new[] { distance - otherRadius, distance + otherRadius, otherRadius - distance })
            {
                if (radius > tol)
                {
                    values[missing] = radius;
                    Add(values, radius, tol);
                }
            }
        }

        /// <summary>
        /// The centre coordinate at values[missing]: the centre lies on the line through the known
        /// coordinate, r1 + r2 or |r1 - r2| from the other centre, which meets that line in up to
        /// two points each.
        /// </summary>
        private void SolveCoordinate(double[] values, int missing, double tol)
        {
            int own = missing < 3 ? 0 : 3;
            int other = missing < 3 ? 3 : 0;
            bool isX = missing % 3 == 0;
            double across = isX ? values[own + 1] - values[other + 1] : values[own] - values[other];
            double from = isX ? values[other] : values[other + 1];
            foreach (double distance in new[] { values[2] + values[5], Math.Abs(values[2] - values[5]) })
            {
                if (distance <= tol || Math.Abs(across) > distance + tol)
                {
                    continue;
                }
                double half = Math.Sqrt(Math.Max(0, (distance * distance) - (across * across)));
                foreach (double coordinate in new[] { from - half, from + half })
                {
                    values[missing] = coordinate;
                    Add(values, coordinate, tol);
                }
            }
        }

        /// <summary>
        /// Adds the answer value with the touching point of the circles in values, once.
        /// </summary>
        private void Add(double[] values, double value, double tol)
        {
            Point tan;
            if (Solutions.Exists(s => Math.Abs(s.Value - value) <= tol))
            {
                return;
            }
            if (MathHelpGeometry.TouchPoint(new Point(values[0], values[1]), values[2], new Point(values[3], values[4]), values[5], out tan))
            {
                Solutions.Add((value, tan));
            }
        }

        protected override void Show()
        {
            if (!fields.AnyTyped)
            {
                fields.ShowBlank(names);
                return;
            }
            foreach (string name in inputs)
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
                    fields.Show(name, Current.Value);
                }
            }
            if (Solutions.Count == 0)
            {
                fields.ShowUnknown("TanXScreen", "TanYScreen");
            }
            else
            {
                fields.Show("TanXScreen", "TanYScreen", Current.Tan);
            }
        }
    }
}
