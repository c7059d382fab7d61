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
    /// CustomLine.
    /// </summary>
    public class CustomLine : CustomUIElement
    {
        public CustomLine()
        {
        }

        public CustomLine(Point start, Point end)
        {
        }

        public bool IsRapid { get; set; }

        public Point Start { get; set; }

        public Point End { get; set; }
    }
}
