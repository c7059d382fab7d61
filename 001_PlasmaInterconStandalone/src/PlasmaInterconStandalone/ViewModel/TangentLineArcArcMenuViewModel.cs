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
    /// TangentLineArcArcMenuViewModel.
    /// </summary>
    public class TangentLineArcArcMenuViewModel : MainViewModel
    {
        public TangentLineArcArcMenuViewModel(MainViewModel context)
        {
        }

        public string Circle1XScreen { get; set; }

        public string Circle1YScreen { get; set; }

        public string Circle1RadiusScreen { get; set; }

        public string Circle2XScreen { get; set; }

        public string Circle2YScreen { get; set; }

        public string Circle2RadiusScreen { get; set; }
    }
}
