namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, right triangle: the right angle is at corner A, so AB and CA are the legs and BC
    /// the hypotenuse (legs 3 and 4 give a hypotenuse of 5). Any box may be typed; TriangleSolver
    /// works out the others, UNKNOWN where the typed values do not fix them. With two corners
    /// typed the third can lie on either side of them; Next/Previous Solution step through the
    /// answers, the first being the one of the drawing, with A, B, C counter-clockwise.
    /// </summary>
    public class TriangleRightMenuViewModel : MathHelpTriangleViewModel
    {
        private static readonly string[] names =
        {
            "AXValueScreen", "AYValueScreen", "BXValueScreen", "BYValueScreen", "BAngleScreen", "CXValueScreen",
            "CYValueScreen", "CAngleScreen", "LengthABScreen", "LengthBCScreen", "LengthCAScreen",
        };

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public TriangleRightMenuViewModel(MainViewModel context)
            : base(context, names, 90, true)
        {
        }

        /// <summary>
        /// X of corner A, the right angle.
        /// </summary>
        public string AXValueScreen
        {
            get { return fields.Get("AXValueScreen"); }
            set { Type("AXValueScreen", value); }
        }

        /// <summary>
        /// Y of corner A, the right angle.
        /// </summary>
        public string AYValueScreen
        {
            get { return fields.Get("AYValueScreen"); }
            set { Type("AYValueScreen", value); }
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
        /// The length of leg AB.
        /// </summary>
        public string LengthABScreen
        {
            get { return fields.Get("LengthABScreen"); }
            set { Type("LengthABScreen", value); }
        }

        /// <summary>
        /// The length of the hypotenuse BC.
        /// </summary>
        public string LengthBCScreen
        {
            get { return fields.Get("LengthBCScreen"); }
            set { Type("LengthBCScreen", value); }
        }

        /// <summary>
        /// The length of leg CA.
        /// </summary>
        public string LengthCAScreen
        {
            get { return fields.Get("LengthCAScreen"); }
            set { Type("LengthCAScreen", value); }
        }
    }
}
