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
    /// NestingMenuViewModel.
    /// </summary>
    public class NestingMenuViewModel : MainViewModel
    {
        public NestingMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<NestingItem> NestingItems { get; set; }

        public double SheetLength { get; set; }

        public double SheetWidth { get; set; }

        public double NestSpacing { get; set; }

        public int GroupNumber { get; set; }

        public int UID { get; set; }

        public string SheetLengthScreen { get; set; }

        public string SheetWidthScreen { get; set; }
    }
}
