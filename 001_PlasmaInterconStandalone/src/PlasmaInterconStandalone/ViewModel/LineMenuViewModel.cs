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
    /// LineMenuViewModel.
    /// </summary>
    public class LineMenuViewModel : MainViewModel
    {
        public LineMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public void CheckValues()
        {
            throw new NotImplementedException();
        }

        public void AbsInc()
        {
            throw new NotImplementedException();
        }

        public string LineEndXScreen { get; set; }

        public string LineEndYScreen { get; set; }

        public string LineAngleScreen { get; set; }

        public string LineLengthScreen { get; set; }

        public string LineConnectRadiusScreen { get; set; }

        public string LeadInLengthOrRadiusScreen { get; set; }

        public string LeadOutLengthOrRadiusScreen { get; set; }

        public string RotDegreesScreen { get; set; }

        public string RotMinutesScreen { get; set; }

        public string RotSecondsScreen { get; set; }

        public string RotDecDegreesScreen { get; set; }

        public string FeedrateOverridePercentScreen { get; set; }
    }
}
