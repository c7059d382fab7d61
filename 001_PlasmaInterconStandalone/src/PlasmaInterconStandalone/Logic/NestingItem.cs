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
    /// NestingItem.
    /// </summary>
    public class NestingItem
    {
        public int GroupStartEvent { get; set; }

        public int NumCopies { get; set; }
    }
}
