using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// LeadInOut.
    /// </summary>
    public static class LeadInOut
    {
        public static Data CalculateLeadInOut(Data data)
        {
            throw new NotImplementedException();
        }
    }
}
