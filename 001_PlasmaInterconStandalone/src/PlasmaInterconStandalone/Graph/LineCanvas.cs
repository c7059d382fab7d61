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
    /// LineCanvas.
    /// </summary>
    public class LineCanvas : FrameworkElement
    {
        public List<LineCanvas.Lline> lines;

        public List<LineCanvas.Text> texts;

        /// <summary>
        /// Lline.
        /// </summary>
        public class Lline
        {
            public Pen brush;

            public Point end;

            public Point start;
        }

        /// <summary>
        /// Text.
        /// </summary>
        public class Text
        {
            public Point start;

            public FormattedText text;
        }
    }
}
