namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// What the nine math help solvers share: their boxes (MathHelpFields), Clear All and the
    /// Next/Previous Solution keys. A value typed into a box has the solver work its answers out
    /// again and show them; a solver with one answer only shows it again for Next/Previous
    /// Solution, which also let the box the user emptied last be filled again.
    /// </summary>
    public abstract class MathHelpSolverViewModel : MainViewModel
    {
        /// <summary>
        /// The text of every box of the solver.
        /// </summary>
        private protected readonly MathHelpFields fields;

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context, and
        /// names are all the solver's boxes.
        /// </summary>
        protected MathHelpSolverViewModel(MainViewModel context, string[] names)
        {
            Names = names;
            fields = new MathHelpFields(context, OnPropertyChanged);
        }

        /// <summary>
        /// The names of all the solver's boxes.
        /// </summary>
        private protected string[] Names { get; }

        /// <summary>
        /// Shows the next solution, after the last the first.
        /// </summary>
        public void NextSolution()
        {
            fields.ForgetEmptied();
            Step(1);
        }

        /// <summary>
        /// Shows the previous solution, before the first the last.
        /// </summary>
        public void PrevSolution()
        {
            fields.ForgetEmptied();
            Step(-1);
        }

        /// <summary>
        /// Empties every box.
        /// </summary>
        public virtual void ClearAll()
        {
            fields.Clear(Names);
        }

        /// <summary>
        /// The user typed value into the box name.
        /// </summary>
        protected void Type(string name, string value)
        {
            fields.Type(name, value);
            Solve();
        }

        /// <summary>
        /// Works the answers out again from the boxes typed in and shows them.
        /// </summary>
        protected abstract void Solve();

        /// <summary>
        /// Shows the answer by places on from the one shown (1 the next, -1 the previous). A solver
        /// with one answer only shows it again.
        /// </summary>
        protected virtual void Step(int by)
        {
            Solve();
        }
    }
}
