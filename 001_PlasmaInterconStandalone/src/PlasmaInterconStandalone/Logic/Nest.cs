using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using NestingLibPort.Data;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Nest.
    /// </summary>
    public class Nest
    {
        public Nest(double spacing, double rotation, int iterations)
        {
        }

        public void StartNest(List<List<Data>> events, List<int> copies, double sheetLength, double sheetWidth)
        {
            throw new NotImplementedException();
        }

        public List<Data> GetEvents()
        {
            throw new NotImplementedException();
        }

        public int Error { get; set; }

        public static List<Segment> SplitArc(Data arc)
        {
            throw new NotImplementedException();
        }
    }
}
