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
    /// MirrorMenuViewModel.
    /// </summary>
    public class MirrorMenuViewModel : MainViewModel
    {
        public MirrorMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public int StartEvent { get; set; }

        public int EndEvent { get; set; }

        public string XOffsetScreen { get; set; }

        public string YOffsetScreen { get; set; }

        public string AngleScreen { get; set; }
    }
}
