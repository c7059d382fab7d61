using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// MathHelpMenuViewModel.
    /// </summary>
    public class MathHelpMenuViewModel : MainViewModel
    {
        public MathHelpMenuViewModel(MainViewModel context)
        {
            throw new NotImplementedException();
        }

        public void MathHelpClearAll()
        {
            throw new NotImplementedException();
        }

        public void NextSolution()
        {
            throw new NotImplementedException();
        }

        public void PrevSolution()
        {
            throw new NotImplementedException();
        }

        public void NextSolver()
        {
            throw new NotImplementedException();
        }

        public void PreviousSolver()
        {
            throw new NotImplementedException();
        }
    }
}
