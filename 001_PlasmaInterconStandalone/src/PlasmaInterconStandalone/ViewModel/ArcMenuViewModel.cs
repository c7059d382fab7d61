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
    /// ArcMenuViewModel.
    /// </summary>
    public class ArcMenuViewModel : MainViewModel
    {
        public ArcMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public object ArcType { get; set; }

        public bool AllValuesAcceptable(object arcType)
        {
            throw new NotImplementedException();
        }

        public void RecalculateParams()
        {
            throw new NotImplementedException();
        }

        public void AbsInc()
        {
            throw new NotImplementedException();
        }

        public string ArcMidXScreen { get; set; }

        public string ArcMidYScreen { get; set; }

        public string ArcEndXScreen { get; set; }

        public string ArcEndYScreen { get; set; }

        public string ArcCentXScreen { get; set; }

        public string ArcCentYScreen { get; set; }

        public string ArcAngleScreen { get; set; }

        public string ArcRadScreen { get; set; }

        public string ArcConnRadScreen { get; set; }

        public string LeadInLengthOrRadiusScreen { get; set; }

        public string LeadOutLengthOrRadiusScreen { get; set; }

        public string FeedrateOverridePercentScreen { get; set; }
    }
}
