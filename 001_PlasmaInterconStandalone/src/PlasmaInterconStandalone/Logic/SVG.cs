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
    /// SVG.
    /// </summary>
    public class SVG
    {
        public SVG()
        {
        }

        public void SelectSVGFile()
        {
            throw new NotImplementedException();
        }

        public List<Data> ParseFile(string machineUnits)
        {
            throw new NotImplementedException();
        }

        public bool IsDocValid()
        {
            throw new NotImplementedException();
        }

        public static Data BuildArc(Point start, Point center, Point end)
        {
            throw new NotImplementedException();
        }
    }
}
