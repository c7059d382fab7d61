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
    /// PrefSetupViewModel.
    /// </summary>
    public class PrefSetupViewModel : MainViewModel
    {
        public string DecPlaceAcc { get; set; }
    }
}
