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
    /// TriangleRightMenuViewModel.
    /// </summary>
    public class TriangleRightMenuViewModel : MainViewModel
    {
        public TriangleRightMenuViewModel(MainViewModel context)
        {
        }

        public string AXValueScreen { get; set; }

        public string AYValueScreen { get; set; }

        public string BXValueScreen { get; set; }

        public string BYValueScreen { get; set; }

        public string BAngleScreen { get; set; }

        public string CXValueScreen { get; set; }

        public string CYValueScreen { get; set; }

        public string CAngleScreen { get; set; }

        public string LengthABScreen { get; set; }

        public string LengthBCScreen { get; set; }

        public string LengthCAScreen { get; set; }
    }
}
