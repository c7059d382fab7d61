namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, other triangle: any box may be typed, and TriangleSolver works out the others
    /// from three sides, two sides and an angle, or two angles and a side, UNKNOWN where the typed
    /// values do not fix them. Two sides and an angle not between them can give two triangles,
    /// and two typed corners let the third lie on either side of them; Next/Previous Solution step
    /// through the answers, the first being the one of the drawing, with A, B, C clockwise.
    /// </summary>
    public class TriangleOtherMenuViewModel : MathHelpTriangleViewModel
    {
        private static readonly string[] names =
        {
            "AXValueScreen", "AYValueScreen", "AAngleScreen", "BXValueScreen", "BYValueScreen", "BAngleScreen",
            "CXValueScreen", "CYValueScreen", "CAngleScreen", "LengthABScreen", "LengthBCScreen", "LengthCAScreen",
        };

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public TriangleOtherMenuViewModel(MainViewModel context)
            : base(context, names, null, false)
        {
        }

        /// <summary>
        /// X of corner A.
        /// </summary>
        public string AXValueScreen
        {
            get { return fields.Get("AXValueScreen"); }
            set { Type("AXValueScreen", value); }
        }

        /// <summary>
        /// Y of corner A.
        /// </summary>
        public string AYValueScreen
        {
            get { return fields.Get("AYValueScreen"); }
            set { Type("AYValueScreen", value); }
        }

        /// <summary>
        /// The inside angle at A in degrees.
        /// </summary>
        public string AAngleScreen
        {
            get { return fields.Get("AAngleScreen"); }
            set { Type("AAngleScreen", value); }
        }

        /// <summary>
        /// X of corner B.
        /// </summary>
        public string BXValueScreen
        {
            get { return fields.Get("BXValueScreen"); }
            set { Type("BXValueScreen", value); }
        }

        /// <summary>
        /// Y of corner B.
        /// </summary>
        public string BYValueScreen
        {
            get { return fields.Get("BYValueScreen"); }
            set { Type("BYValueScreen", value); }
        }

        /// <summary>
        /// The inside angle at B in degrees.
        /// </summary>
        public string BAngleScreen
        {
            get { return fields.Get("BAngleScreen"); }
            set { Type("BAngleScreen", value); }
        }

        /// <summary>
        /// X of corner C.
        /// </summary>
        public string CXValueScreen
        {
            get { return fields.Get("CXValueScreen"); }
            set { Type("CXValueScreen", value); }
        }

        /// <summary>
        /// Y of corner C.
        /// </summary>
        public string CYValueScreen
        {
            get { return fields.Get("CYValueScreen"); }
            set { Type("CYValueScreen", value); }
        }

        /// <summary>
        /// The inside angle at C in degrees.
        /// </summary>
        public string CAngleScreen
        {
            get { return fields.Get("CAngleScreen"); }
            set { Type("CAngleScreen", value); }
        }

        /// <summary>
        /// The length of side AB.
        /// </summary>
        public string LengthABScreen
        {
            get { return fields.Get("LengthABScreen"); }
            set { Type("LengthABScreen", value); }
        }

        /// <summary>
        /// The length of side BC.
        /// </summary>
        public string LengthBCScreen
        {
            get { return fields.Get("LengthBCScreen"); }
            set { Type("LengthBCScreen", value); }
        }

        /// <summary>
        /// The length of side CA.
        /// </summary>
        public string LengthCAScreen
        {
            get { return fields.Get("LengthCAScreen"); }
            set { Type("LengthCAScreen", value); }
        }
    }
}
