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
    }
}
