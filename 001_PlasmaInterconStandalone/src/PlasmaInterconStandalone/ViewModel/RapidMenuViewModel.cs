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
    /// RapidMenuViewModel.
    /// </summary>
    public class RapidMenuViewModel : MainViewModel
    {
        public RapidMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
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

        public string RapidEndXScreen { get; set; }

        public string RapidEndYScreen { get; set; }

        public string RapidAngScreen { get; set; }

        public string RapidLengthScreen { get; set; }

        public string RotDegreesScreen { get; set; }

        public string RotMinutesScreen { get; set; }

        public string RotSecondsScreen { get; set; }

        public string RotDecDegreesScreen { get; set; }
    }
}
