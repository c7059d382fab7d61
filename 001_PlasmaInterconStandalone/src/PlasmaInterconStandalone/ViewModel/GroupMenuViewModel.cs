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
    /// GroupMenuViewModel.
    /// </summary>
    public class GroupMenuViewModel : MainViewModel
    {
        public GroupMenuViewModel(MainViewModel context, List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public int GroupNumber { get; set; }

        public string GroupName { get; set; }

        public int UID { get; set; }

        public string KerfOff { get; set; }

        public string CutDir { get; set; }

        public Constants.GroupApplications GroupApplication { get; set; }

        public double FeedrateOverridePercent { get; set; }

        public Constants.LeadType FirstEventLeadInType { get; set; }

        public Constants.Direction FirstEventLeadInDir { get; set; }

        public double FirstEventLeadInRadius { get; set; }

        public Constants.LeadType LastEventLeadOutType { get; set; }

        public Constants.Direction LastEventLeadOutDir { get; set; }

        public double LastEventLeadOutRadius { get; set; }

        public bool ApplyDXFSVGPresets { get; set; }

        public int NumOfUnmodifeableEvents { get; set; }

        public int FirstEventWithLeadInIndex { get; set; }

        public int LastSimpleEventIndex { get; set; }

        public int GroupEndEventIndex { get; set; }

        public string FirstEventLeadInRadiusScreen { get; set; }

        public string LastEventLeadOutRadiusScreen { get; set; }

        public void ApplyPresets()
        {
            throw new NotImplementedException();
        }
    }
}
