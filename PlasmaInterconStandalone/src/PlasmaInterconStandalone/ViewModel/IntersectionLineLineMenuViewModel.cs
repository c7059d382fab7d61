using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, intersection line-line: where line 1 (L1P1 to L1P2) crosses line 2 (L2P1 to
    /// L2P2), shown as I1. Each line is given by its two points or by one of them and its angle
    /// in degrees; from two points the angle box is filled in. Parallel lines, or lines not yet
    /// given, leave the intersection UNKNOWN. There is one solution only.
    /// </summary>
    public class IntersectionLineLineMenuViewModel : MathHelpSolverViewModel
    {
        private static readonly string[] names =
        {
            "Line1X1Screen", "Line1Y1Screen", "Line1X2Screen", "Line1Y2Screen", "Line1AngleScreen",
            "Line2X1Screen", "Line2Y1Screen", "Line2X2Screen", "Line2Y2Screen", "Line2AngleScreen",
            "IntersectionXScreen", "IntersectionYScreen",
        };

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public IntersectionLineLineMenuViewModel(MainViewModel context)
            : base(context, names)
        {
        }

        /// <summary>
        /// X of line 1's first point (L1P1).
        /// </summary>
        public string Line1X1Screen
        {
            get { return fields.Get("Line1X1Screen"); }
            set { Type("Line1X1Screen", value); }
        }

        /// <summary>
        /// Y of line 1's first point (L1P1).
        /// </summary>
        public string Line1Y1Screen
        {
            get { return fields.Get("Line1Y1Screen"); }
            set { Type("Line1Y1Screen", value); }
        }

        /// <summary>
        /// X of line 1's second point (L1P2).
        /// </summary>
        public string Line1X2Screen
        {
            get { return fields.Get("Line1X2Screen"); }
            set { Type("Line1X2Screen", value); }
        }

        /// <summary>
        /// Y of line 1's second point (L1P2).
        /// </summary>
        public string Line1Y2Screen
        {
            get { return fields.Get("Line1Y2Screen"); }
            set { Type("Line1Y2Screen", value); }
        }

        /// <summary>
        /// Direction of line 1 in degrees, counter-clockwise from +X; filled in from its two points.
        /// </summary>
        public string Line1AngleScreen
        {
            get { return fields.Get("Line1AngleScreen"); }
            set { Type("Line1AngleScreen", value); }
        }

        /// <summary>
        /// X of line 2's first point (L2P1).
        /// </summary>
        public string Line2X1Screen
        {
            get { return fields.Get("Line2X1Screen"); }
            set { Type("Line2X1Screen", value); }
        }

        /// <summary>
        /// Y of line 2's first point (L2P1).
        /// </summary>
        public string Line2Y1Screen
        {
            get { return fields.Get("Line2Y1Screen"); }
            set { Type("Line2Y1Screen", value); }
        }

        /// <summary>
        /// X of line 2's second point (L2P2).
        /// </summary>
        public string Line2X2Screen
        {
            get { return fields.Get("Line2X2Screen"); }
            set { Type("Line2X2Screen", value); }
        }

        /// <summary>
        /// Y of line 2's second point (L2P2).
        /// </summary>
        public string Line2Y2Screen
        {
            get { return fields.Get("Line2Y2Screen"); }
            set { Type("Line2Y2Screen", value); }
        }

        /// <summary>
        /// Direction of line 2 in degrees, counter-clockwise from +X; filled in from its two points.
        /// </summary>
        public string Line2AngleScreen
        {
            get { return fields.Get("Line2AngleScreen"); }
            set { Type("Line2AngleScreen", value); }
        }

        /// <summary>
        /// X of the crossing (I1); found by the solver.
        /// </summary>
        public string IntersectionXScreen
        {
            get { return fields.Get("IntersectionXScreen"); }
        }

        /// <summary>
        /// Y of the crossing (I1); found by the solver.
        /// </summary>
        public string IntersectionYScreen
        {
            get { return fields.Get("IntersectionYScreen"); }
        }

        /// <summary>
        /// Reads the boxes and shows the crossing found.
        /// </summary>
        protected override void Solve()
        {
            Point start1;
            Vector direction1;
            Point start2;
            Vector direction2;
            Point crossing;
            bool haveLine1 = fields.TryReadLine("Line1X1Screen", "Line1Y1Screen", "Line1X2Screen", "Line1Y2Screen", "Line1AngleScreen", out start1, out direction1);
            bool haveLine2 = fields.TryReadLine("Line2X1Screen", "Line2Y1Screen", "Line2X2Screen", "Line2Y2Screen", "Line2AngleScreen", out start2, out direction2);

            if (!fields.AnyTyped)
            {
                fields.ShowBlank("IntersectionXScreen", "IntersectionYScreen");
            }
            else if (haveLine1 && haveLine2 && MathHelpGeometry.LineLine(start1, direction1, start2, direction2, out crossing))
            {
                fields.Show("IntersectionXScreen", "IntersectionYScreen", crossing);
            }
            else
            {
                fields.ShowUnknown("IntersectionXScreen", "IntersectionYScreen");
            }
        }
    }
}
