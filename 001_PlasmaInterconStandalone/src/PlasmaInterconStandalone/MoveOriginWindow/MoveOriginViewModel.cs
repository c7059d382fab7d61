using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone.MoveOriginWindow
{
    /// <summary>
    /// MoveOriginViewModel.
    /// </summary>
    public class MoveOriginViewModel
    {
        public MoveOriginViewModel(MainViewModel context)
        {
        }

        public string OriginPointXScreen { get; set; }

        public string OriginPointYScreen { get; set; }

        public string LivePointXScreen { get; set; }

        public string LivePointYScreen { get; set; }
    }
}
