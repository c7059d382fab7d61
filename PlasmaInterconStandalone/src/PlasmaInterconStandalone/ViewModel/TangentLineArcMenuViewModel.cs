using System;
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
    public class TangentLineArcMenuViewModel : MathHelpSolutionsViewModel<Point>
    {
        private static readonly string[] names =
        {
            "LineXScreen", "LineYScreen", "CircleXScreen", "CircleYScreen", "RadiusScreen",
            "TanXScreen", "TanYScreen",
        };

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public TangentLineArcMenuViewModel(MainViewModel context)
            : base(context, names)
        {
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

        /// <summary>
        /// The radius to a tangent point is square to the line from LP, so the point lies
        /// acos(r / d) either side of the direction from the centre to LP, d being their distance.
        /// </summary>
        protected override void FindSolutions()
        {
            if (fields.TryReadPoint("LineXScreen", "LineYScreen", out Point line) &&
                fields.TryReadCircle("CircleXScreen", "CircleYScreen", "RadiusScreen", out Point centre, out double radius))
            {
                double distance = Geometry.LineLength(centre, line);
                if (Geometry.RoundoffEqual(distance, radius, fields.Tolerance))
                {
                    Solutions.Add(line);
                }
                else if (distance > radius)
                {
                    double toLine = MathHelp.MHFindAngle(centre, line);
                    double spread = Geometry.Degrees(Math.Acos(radius / distance));
                    Solutions.Add(MathHelp.FindEndPoint(centre, radius, toLine - spread));
                    Solutions.Add(MathHelp.FindEndPoint(centre, radius, toLine + spread));
                }
            }
        }

        protected override void Show()
        {
            if (!fields.AnyTyped)
            {
                fields.ShowBlank(names);
            }
            else if (Solutions.Count == 0)
            {
                fields.ShowUnknown("TanXScreen", "TanYScreen");
            }
            else
            {
                fields.Show("TanXScreen", "TanYScreen", Current);
            }
        }
    }
}
