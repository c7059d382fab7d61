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
    /// IntersectionLineArcMenuViewModel.
    /// </summary>
    public class IntersectionLineArcMenuViewModel : MainViewModel
    {
        public IntersectionLineArcMenuViewModel(MainViewModel context)
        {
        }

        public string CircleXScreen { get; set; }

        public string CircleYScreen { get; set; }

        public string CircleRadiusScreen { get; set; }

        public string LineX1Screen { get; set; }

        public string LineY1Screen { get; set; }

        public string LineX2Screen { get; set; }

        public string LineY2Screen { get; set; }

        public string LineAngleScreen { get; set; }
    }
}
