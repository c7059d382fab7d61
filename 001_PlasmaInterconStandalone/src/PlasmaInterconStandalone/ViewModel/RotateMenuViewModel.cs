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
    /// RotateMenuViewModel.
    /// </summary>
    public class RotateMenuViewModel : MainViewModel
    {
        public RotateMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public int StartEvent { get; set; }

        public int EndEvent { get; set; }

        public void AbsInc()
        {
            throw new NotImplementedException();
        }

        public string CenterXScreen { get; set; }

        public string CenterYScreen { get; set; }

        public string StartAngleScreen { get; set; }

        public string AngleIncrementScreen { get; set; }

        public string EndAngleScreen { get; set; }
    }
}
