using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone.TeachWindow
{
    /// <summary>
    /// TeachModeViewModel.
    /// </summary>
    public class TeachModeViewModel
    {
        public TeachModeViewModel(MainViewModel context)
        {
        }

        public string XValueScreen { get; set; }

        public string YValueScreen { get; set; }

        public string ZValueScreen { get; set; }

        public string AValueScreen { get; set; }
    }
}
