using System.Windows;
using System.Windows.Controls;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// The help of the menus: a plain text about the open menu, shown in the graph's image area
    /// (GraphImageGrid), which the math help diagrams also use.
    /// </summary>
    public static class Help
    {
        /// <summary>
        /// Shows the help text of the open menu in the image area over the graph.
        /// </summary>
        public static void HelpFunction()
        {
            MainWindow window = MainWindow.mainWindow;
            if (window == null || window.GraphImageGrid == null)
            {
                return;
            }
            MainViewModel context = window.Context;

            RemoveChildrenFromHelp();
            window.GraphImage.Source = null;
            window.GraphImageGrid.Children.Add(new TextBlock
            {
                Text = HelpText(window.currMenu),
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(20),
                MaxWidth = 700,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Foreground = context.GraphScales,
                FontFamily = context.fontFam,
                FontSize = context.FontSizeLarge,
                FontWeight = context.fontWeight
            });
            context.GraphImageVis = Visibility.Visible;
        }

        /// <summary>
        /// Hides the image area and empties it, whether it shows help or a math help diagram. It
        /// runs on every menu change, so it does nothing when there is nothing to close.
        /// </summary>
        public static void CloseHelp()
        {
            MainWindow window = MainWindow.mainWindow;
            if (window == null || window.GraphImageGrid == null)
            {
                return;
            }
            RemoveChildrenFromHelp();
            if (window.GraphImage != null)
            {
                window.GraphImage.Source = null;
            }
            if (window.Context != null)
            {
                window.Context.GraphImageVis = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Removes what was added over the image (help text, diagram labels), keeping the image.
        /// </summary>
        public static void RemoveChildrenFromHelp()
        {
            MainWindow window = MainWindow.mainWindow;
            if (window == null || window.GraphImageGrid == null)
            {
                return;
            }
            UIElementCollection children = window.GraphImageGrid.Children;
            for (int i = children.Count - 1; i >= 0; i--)
            {
                if (children[i] != window.GraphImage)
                {
                    children.RemoveAt(i);
                }
            }
        }

        private static string HelpText(MainWindow.Menu menu)
        {
            switch (menu)
            {
                case MainWindow.Menu.Line:
                    return "Line\n\nCuts a straight line from the end of the event before it. Enter the end point as X and Y, or as an angle (degrees, counter-clockwise from +X) and a length; the form typed last is used. Abs Inc (F1) switches X and Y between absolute and incremental from the start point. The connecting radius, the lead-in and lead-out lengths, the rotary position (degrees, minutes and seconds, or decimal degrees) and the feedrate override (percent) may be left as they are.\n\nAccept (F10) adds the line; Back (Esc) leaves without it.";
                case MainWindow.Menu.Arc:
                    return "Arc\n\nCuts an arc from the end of the event before it. Fill in enough of the end point, mid point, centre, angle and radius to fix the arc. Abs Inc (F1) switches the points between absolute and incremental.\n\nAccept (F10) adds the arc; Back (Esc) leaves without it.";
                case MainWindow.Menu.CircFrame:
                    return "Circular Frame\n\nCuts a full circle given by its centre and diameter.\n\nAccept (F10) adds the frame; Back (Esc) leaves without it.";
                case MainWindow.Menu.RecFrame:
                    return "Rectangular Frame\n\nCuts a rectangle given by its position, length, width and corner radius.\n\nAccept (F10) adds the frame; Back (Esc) leaves without it.";
                case MainWindow.Menu.Repeat:
                    return "Repeat\n\nRepeats a range of events, from the start event to the end event.\n\nAccept (F10) adds the repeat; Back (Esc) leaves without it.";
                case MainWindow.Menu.Rotate:
                    return "Rotate\n\nRepeats a range of events, from the start event to the end event, turned about a centre.\n\nAccept (F10) adds the rotation; Back (Esc) leaves without it.";
                case MainWindow.Menu.Mirror:
                    return "Mirror\n\nRepeats a range of events, from the start event to the end event, mirrored.\n\nAccept (F10) adds the mirror; Back (Esc) leaves without it.";
                case MainWindow.Menu.Nest:
                    return "Nest\n\nPlaces copies of groups on a sheet of the given length and width.\n\nAccept (F10) nests the parts; Back (Esc) leaves without nesting.";
                default:
                    return "No help is available for this screen.";
            }
        }
    }
}
