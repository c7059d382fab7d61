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
    /// CircFrameViewModel.
    /// </summary>
    public class CircFrameViewModel : MainViewModel
    {
        public CircFrameViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public double CircFrameDia { get; set; }

        public void AbsInc()
        {
            throw new NotImplementedException();
        }

        public string CircFrameCentPosXScreen { get; set; }

        public string CircFrameCentPosYScreen { get; set; }

        public string CircFrameDiaScreen { get; set; }

        public string LeadInLengthOrRadiusScreen { get; set; }

        public string LeadOutLengthOrRadiusScreen { get; set; }

        public string FeedrateOverridePercentScreen { get; set; }
    }
}
