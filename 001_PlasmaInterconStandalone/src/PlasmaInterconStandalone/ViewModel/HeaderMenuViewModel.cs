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
    /// HeaderMenuViewModel.
    /// </summary>
    public class HeaderMenuViewModel : MainViewModel
    {
        public HeaderMenuViewModel(MainViewModel context, List<Data> data)
        {
            throw new NotImplementedException();
        }
    }
}
