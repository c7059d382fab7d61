using System;
using System.Windows;
using System.Windows.Threading;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The math help panel beside an event menu. It first lists the nine solvers, as selectors named
    /// like their MainWindow.Menu values ("TriangleRight" … "IntersectionArcArc"); choosing one
    /// shows that solver's view model in the panel instead. The solver view models are the ones the
    /// window keeps (MainWindow.triRightMenu …), so their values stay between openings and the
    /// window's copy functions reach the same boxes the user sees.
    /// </summary>
    public class MathHelpMenuViewModel : MainViewModel
    {
        private static readonly MainWindow.Menu[] SolverMenus =
        {
            MainWindow.Menu.TriangleRight, MainWindow.Menu.TriangleOther, MainWindow.Menu.TangentLineArc,
            MainWindow.Menu.TangentArcArc, MainWindow.Menu.TangentLineArcArc, MainWindow.Menu.TangentArcArcArc,
            MainWindow.Menu.IntersectionLineLine, MainWindow.Menu.IntersectionLineArc, MainWindow.Menu.IntersectionArcArc
        };

        private readonly MathHelpSolverViewModel[] solvers;
        private int solverIndex = -1;
        private MainViewModel _selectedSolver;

        /// <summary>
        /// Starts on the list of solvers.
        /// </summary>
        public MathHelpMenuViewModel(MainViewModel context)
        {
            MainWindow window = MainWindow.mainWindow;
            solvers = new MathHelpSolverViewModel[]
            {
                window.triRightMenu, window.triOtherMenu, window.tanLineArcMenu,
                window.tanArcArcMenu, window.tanLineArcArcMenu, window.tanArcArcArcMenu,
                window.intersectionLineLineMenu, window.intersectionLineArcMenu, window.intersectionArcArcMenu
            };
        }

        /// <summary>
        /// The view model of the chosen solver, or null while the list of solvers is shown.
        /// </summary>
        public MainViewModel SelectedSolver
        {
            get { return _selectedSolver; }
            private set
            {
                _selectedSolver = value;
                OnPropertyChanged("SelectedSolver");
                OnPropertyChanged("SelectorVis");
            }
        }

        /// <summary>
        /// The list of solvers is shown until one is chosen.
        /// </summary>
        public Visibility SelectorVis
        {
            get { return _selectedSolver == null ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Shows the solver whose selector is named name (a MainWindow.Menu value such as
        /// "TriangleRight"). Unknown names are ignored.
        /// </summary>
        public void ChooseSolver(string name)
        {
            int index = Array.FindIndex(SolverMenus, menu => menu.ToString() == name);
            if (index >= 0)
            {
                ShowSolver(index);
            }
        }

        /// <summary>
        /// Empties the boxes of the shown solver and puts focus on its first box.
        /// </summary>
        public void MathHelpClearAll()
        {
            if (solverIndex >= 0)
            {
                solvers[solverIndex].ClearAll();
                FocusFirstBox();
            }
        }

        /// <summary>
        /// Shows the next solution of the shown solver.
        /// </summary>
        public void NextSolution()
        {
            if (solverIndex >= 0)
            {
                solvers[solverIndex].NextSolution();
                RestoreFocus();
            }
        }

        /// <summary>
        /// Shows the previous solution of the shown solver.
        /// </summary>
        public void PrevSolution()
        {
            if (solverIndex >= 0)
            {
                solvers[solverIndex].PrevSolution();
                RestoreFocus();
            }
        }

        /// <summary>
        /// Shows the next of the nine solvers, wrapping from the last to the first.
        /// </summary>
        public void NextSolver()
        {
            ShowSolver(solverIndex < 0 ? 0 : (solverIndex + 1) % solvers.Length);
        }

        /// <summary>
        /// Shows the previous of the nine solvers, wrapping from the first to the last.
        /// </summary>
        public void PreviousSolver()
        {
            ShowSolver(solverIndex < 0 ? solvers.Length - 1 : (solverIndex + solvers.Length - 1) % solvers.Length);
        }

        /// <summary>
        /// The window follows the chosen solver through subMenu, which its copy function
        /// (SetValueSubMenu), the focus message and the drawing (MathHelp.MathHelpGraphics) switch
        /// on, and takes the math help function keys.
        /// </summary>
        private void ShowSolver(int index)
        {
            solverIndex = index;
            SelectedSolver = solvers[index];

            MainWindow window = MainWindow.mainWindow;
            window.subMenu = SolverMenus[index];
            window.SetButtonsForMathHelp();
            if (window.mathHelpGraphicsOn)
            {
                MathHelp.MathHelpGraphics();
            }
            FocusFirstBox();
        }

        /// <summary>
        /// The solver's view appears only at the next layout pass, so the focus message is sent
        /// after it, as the window does for the event menus.
        /// </summary>
        private static void FocusFirstBox()
        {
            MainWindow window = MainWindow.mainWindow;
            window.Dispatcher.BeginInvoke(new Action(window.SetFocusOnFirstElementSubMenu), DispatcherPriority.Input);
        }

        /// <summary>
        /// A function key clicked with the mouse takes the focus; it goes back to the box that had it.
        /// </summary>
        private static void RestoreFocus()
        {
            if (App.LastFocusedElement != null)
            {
                App.LastFocusedElement.Focus();
            }
        }
    }
}
