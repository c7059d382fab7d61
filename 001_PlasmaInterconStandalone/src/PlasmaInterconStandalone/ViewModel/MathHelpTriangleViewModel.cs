using System.Collections.Generic;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// What the two triangle helpers share: any box may be typed, and TriangleSolver works out the
    /// others, UNKNOWN where the typed values do not fix them. Each answer holds a value for every
    /// box it fixes, keyed by the box's name.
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
