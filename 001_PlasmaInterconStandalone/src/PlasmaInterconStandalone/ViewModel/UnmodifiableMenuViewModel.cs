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
    /// UnmodifiableMenuViewModel.
    /// </summary>
    public class UnmodifiableMenuViewModel : MainViewModel
    {
        public UnmodifiableMenuViewModel(MainViewModel context, List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public void MoveStartForward()
        {
            throw new NotImplementedException();
        }

        public void MoveStartBackward()
        {
            throw new NotImplementedException();
        }
    }
}
