using System.Collections.Generic;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// A math help solver that can find several answers and shows one of them at a time;
    /// Next/Previous Solution step through them, after the last the first. Typing keeps the
    /// answer shown at the same place in the list, or goes back to the first when the list has
    /// become shorter.
    /// </summary>
    public abstract class MathHelpSolutionsViewModel<TSolution> : MathHelpSolverViewModel
    {
        private int currentIndex;

        /// <summary>
        /// Starts with every box empty and no answer; names are all the solver's boxes.
        /// </summary>
        protected MathHelpSolutionsViewModel(MainViewModel context, string[] names)
            : base(context, names)
        {
        }

        /// <summary>
        /// The answers found from the boxes typed in, the one of the drawing first.
        /// </summary>
        protected List<TSolution> Solutions { get; } = new List<TSolution>();

        /// <summary>
        /// The answer shown; there must be one.
        /// </summary>
        protected TSolution Current
        {
            get { return Solutions[currentIndex]; }
        }

        /// <summary>
        /// Empties every box and forgets the answers.
        /// </summary>
        public override void ClearAll()
        {
            base.ClearAll();
            Solutions.Clear();
            currentIndex = 0;
        }

        /// <summary>
        /// Finds the answers again and shows the current one.
        /// </summary>
        protected sealed override void Solve()
        {
            Solutions.Clear();
            FindSolutions();
            if (currentIndex >= Solutions.Count)
            {
                currentIndex = 0;
            }
            Show();
        }

        /// <summary>
        /// Moves by places through the answers, wrapping round at either end, and shows the one reached.
        /// </summary>
        protected sealed override void Step(int by)
        {
            if (Solutions.Count > 0)
            {
                currentIndex = (currentIndex + by + Solutions.Count) % Solutions.Count;
            }
            Show();
        }

        /// <summary>
        /// Adds to Solutions (found empty) the answers the boxes typed in give.
        /// </summary>
        protected abstract void FindSolutions();

        /// <summary>
        /// Shows Current, or what is shown when there is no answer.
        /// </summary>
        protected abstract void Show();
    }
}
