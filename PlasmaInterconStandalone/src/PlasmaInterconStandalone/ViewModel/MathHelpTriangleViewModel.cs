using System.Collections.Generic;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// What the two triangle helpers share: any box may be typed, and TriangleSolver works out the
    /// others, UNKNOWN where the typed values do not fix them. Each answer holds a value for every
    /// box it fixes, keyed by the box's name. The boxes both helpers have are here; the other
    /// triangle adds the angle at A.
    /// </summary>
    public abstract class MathHelpTriangleViewModel : MathHelpSolutionsViewModel<Dictionary<string, double>>
    {
        private readonly double? fixedAngleA;
        private readonly bool counterClockwiseFirst;

        /// <summary>
        /// names are all the helper's boxes; fixedAngleA and counterClockwiseFirst are passed on to
        /// TriangleSolver.Solve.
        /// </summary>
        protected MathHelpTriangleViewModel(MainViewModel context, string[] names, double? fixedAngleA, bool counterClockwiseFirst)
            : base(context, names)
        {
            this.fixedAngleA = fixedAngleA;
            this.counterClockwiseFirst = counterClockwiseFirst;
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

        /// <summary>
        /// Solves the triangle again from the numbers typed.
        /// </summary>
        protected override void FindSolutions()
        {
            Dictionary<string, double> given = new Dictionary<string, double>();
            foreach (string box in Names)
            {
                if (fields.TryRead(box, out double number))
                {
                    given[box] = number;
                }
            }
            Solutions.AddRange(TriangleSolver.Solve(given, fixedAngleA, counterClockwiseFirst));
        }

        /// <summary>
        /// Every box not typed in shows the current solution's value, or UNKNOWN where it has none.
        /// </summary>
        protected override void Show()
        {
            if (!fields.AnyTyped)
            {
                fields.ShowBlank(Names);
                return;
            }
            foreach (string name in Names)
            {
                if (Solutions.Count > 0 && Current.TryGetValue(name, out double value))
                {
                    fields.Show(name, value);
                }
                else
                {
                    fields.ShowUnknown(name);
                }
            }
        }
    }
}
