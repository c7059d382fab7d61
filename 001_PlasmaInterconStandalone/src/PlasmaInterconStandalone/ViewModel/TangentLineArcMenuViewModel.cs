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
    /// TangentLineArcMenuViewModel.
    /// </summary>
    public class TangentLineArcMenuViewModel : MainViewModel
    {
        public TangentLineArcMenuViewModel(MainViewModel context)
        {
        }

        public string LineXScreen { get; set; }

        public string LineYScreen { get; set; }

        public string CircleXScreen { get; set; }

        public string CircleYScreen { get; set; }

        public string RadiusScreen { get; set; }
    }
}
