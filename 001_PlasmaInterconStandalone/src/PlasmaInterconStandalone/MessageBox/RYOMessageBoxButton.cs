using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone.MessageBox
{
    /// <summary>
    /// RYOMessageBoxButton.
    /// </summary>
    public enum RYOMessageBoxButton
    {
        Button1
    }
}
