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
    /// RecFrameViewModel.
    /// </summary>
    public class RecFrameViewModel : MainViewModel
    {
        public RecFrameViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public double RecFrameLength { get; set; }

        public double RecFrameWidth { get; set; }

        public void AbsInc()
        {
            throw new NotImplementedException();
        }

        public string RecFramePosXScreen { get; set; }

        public string RecFramePosYScreen { get; set; }

        public string RecFrameLengthScreen { get; set; }

        public string RecFrameWidthScreen { get; set; }

        public string RecFrameCornRadScreen { get; set; }

        public string LeadInLengthOrRadiusScreen { get; set; }

        public string LeadOutLengthOrRadiusScreen { get; set; }

        public string FeedrateOverridePercentScreen { get; set; }
    }
}
