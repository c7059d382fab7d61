using System.Collections.Generic;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Math help, right triangle: the right angle is at corner A, so AB and CA are the legs and BC
    /// the hypotenuse (legs 3 and 4 give a hypotenuse of 5). Any box may be typed; TriangleSolver
    /// works out the others, UNKNOWN where the typed values do not fix them. With two corners
    /// typed the third can lie on either side of them; Next/Previous Solution step through the
    /// answers, the first being the one of the drawing, with A, B, C counter-clockwise.
    /// </summary>
    public class TriangleRightMenuViewModel : MainViewModel
    {
        private static readonly string[] names =
        {
            "AXValueScreen", "AYValueScreen", "BXValueScreen", "BYValueScreen", "BAngleScreen", "CXValueScreen",
            "CYValueScreen", "CAngleScreen", "LengthABScreen", "LengthBCScreen", "LengthCAScreen",
        };

        private readonly MathHelpFields fields;
        private List<Dictionary<string, double>> solutions = new List<Dictionary<string, double>>();
        private int solution;

        /// <summary>
        /// Starts with every box empty; values are shown with the decimal accuracy of context.
        /// </summary>
        public TriangleRightMenuViewModel(MainViewModel context)
        {
            fields = new MathHelpFields(context, OnPropertyChanged);
        }

        /// <summary>
        /// Shows the next solution, after the last the first.
        /// </summary>
        public void NextSolution()
        {
            Step(1);
        }

        /// <summary>
        /// Shows the previous solution, before the first the last.
        /// </summary>
        public void PrevSolution()
        {
            Step(-1);
        }

        /// <summary>
        /// Empties every box.
        /// </summary>
        public void ClearAll()
        {
            fields.Clear(names);
            solutions.Clear();
            solution = 0;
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

        /// <summary>
        /// Solves the triangle again, with the angle at A fixed at 90 degrees.
        /// </summary>
        private void Type(string name, string value)
        {
            fields.Type(name, value);
            Dictionary<string, double> given = new Dictionary<string, double>();
            foreach (string box in names)
            {
                if (fields.TryRead(box, out double number))
                {
                    given[box] = number;
                }
            }
            solutions = TriangleSolver.Solve(given, 90, true);
            if (solution >= solutions.Count)
            {
                solution = 0;
            }
            Show();
        }

        private void Step(int by)
        {
            fields.ForgetEmptied();
            if (solutions.Count > 0)
            {
                solution = (solution + by + solutions.Count) % solutions.Count;
            }
            Show();
        }

        /// <summary>
        /// Every box not typed in shows the current solution's value, or UNKNOWN where it has none.
        /// </summary>
        private void Show()
        {
            if (!fields.AnyTyped)
            {
                fields.ShowBlank(names);
                return;
            }
            foreach (string name in names)
            {
                if (solutions.Count > 0 && solutions[solution].TryGetValue(name, out double value))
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
