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
    /// NewMenuViewModel.
    /// </summary>
    public class NewMenuViewModel : MainViewModel
    {
        public NewMenuViewModel(MainViewModel context)
        {
            throw new NotImplementedException();
        }
    }
}
