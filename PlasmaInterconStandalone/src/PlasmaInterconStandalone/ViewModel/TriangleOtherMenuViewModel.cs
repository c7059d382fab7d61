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
        /// The inside angle at A in degrees.
        /// </summary>
        public string AAngleScreen
        {
            get { return fields.Get("AAngleScreen"); }
            set { Type("AAngleScreen", value); }
        }
    }
}
