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
    /// IntersectionLineLineMenuViewModel.
    /// </summary>
    public class IntersectionLineLineMenuViewModel : MainViewModel
    {
        public IntersectionLineLineMenuViewModel(MainViewModel context)
        {
        }

        public string Line1X1Screen { get; set; }

        public string Line1Y1Screen { get; set; }

        public string Line1X2Screen { get; set; }

        public string Line1Y2Screen { get; set; }

        public string Line1AngleScreen { get; set; }

        public string Line2X1Screen { get; set; }

        public string Line2Y1Screen { get; set; }

        public string Line2X2Screen { get; set; }

        public string Line2Y2Screen { get; set; }

        public string Line2AngleScreen { get; set; }
    }
}
