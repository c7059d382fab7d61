using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// The layer under MainWindow.GraphGrid that draws the scales: Grapher.CreateHashMarks fills
    /// <see cref="lines"/> (the hash marks) and <see cref="texts"/> (their labels) in GraphGrid
    /// pixels and then calls InvalidateVisual, and this draws them all in one pass.
    /// </summary>
    public class LineCanvas : FrameworkElement
    {
        /// <summary>
        /// The hash marks to draw.
        /// </summary>
        public List<LineCanvas.Line> lines = new List<LineCanvas.Line>();

        /// <summary>
        /// The labels to draw.
        /// </summary>
        public List<LineCanvas.Text> texts = new List<LineCanvas.Text>();

        /// <summary>
        /// Draws every line with its pen, then every label with its top left corner at its start.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            foreach (Line line in lines)
            {
                if (line.pen != null)
                {
                    drawingContext.DrawLine(line.pen, line.start, line.end);
                }
            }

            foreach (Text text in texts)
            {
                if (text.text != null)
                {
                    drawingContext.DrawText(text.text, text.start);
                }
            }
        }

        /// <summary>
        /// A straight scale mark.
        /// </summary>
        public class Line
        {
            /// <summary>
            /// The pen the mark is drawn with.
            /// </summary>
            public Pen pen;

            /// <summary>
            /// Where the mark ends.
            /// </summary>
            public Point end;

            /// <summary>
            /// Where the mark starts.
            /// </summary>
            public Point start;
        }

        /// <summary>
        /// A scale label.
        /// </summary>
        public class Text
        {
            /// <summary>
            /// Top left corner of the label.
            /// </summary>
            public Point start;

            /// <summary>
            /// The label, with its font, size and brush.
            /// </summary>
            public FormattedText text;
        }
    }
}
