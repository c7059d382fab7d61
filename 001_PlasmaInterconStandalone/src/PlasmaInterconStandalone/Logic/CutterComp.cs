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
    /// CutterComp.
    /// </summary>
    public class CutterComp
    {
        public CutterComp(List<Data> data, double kerfWidth, double bezierTolerance, int lookAhead, double gapTolerance)
        {
        }

        public List<Data> OffsetData { get; set; }
    }
}
